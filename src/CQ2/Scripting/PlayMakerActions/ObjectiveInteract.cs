/*
 * Clears an objective when a player uses an Interactable. On enter it tracks the interactable,
 * activates it, subscribes to its trigger enter, exit and interact events, copies the two-player
 * flags onto it and listens for game mode changes. An interaction clears the objective only when
 * CanInteract sees the right players inside: player 0 in single player, either player in
 * two-player mode, or both when both are required. Trigger enter and exit only refresh the waiting
 * instruction. TearDown reverses all of this on exit, end or clear.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectiveInteract : ObjectiveActionBase, IGameModeListener
	{
		[RequiredField]
		[ObjectType(typeof(Interactable))]
		public FsmObject objective;

		public FsmEvent objectiveCleared;
		public TwoPlayerModeFlags twoPlayerModeFlags;

		//-----------------------------------------------------------

		private Interactable interactable
		{
			// Resolved from the FsmObject on every access, so activation and deactivation only
			// pair up while the variable keeps pointing at the same Interactable.
			get { return objective.RawValue as Interactable; }
		}

		//-----------------------------------------------------------------------------------------
		public override void Reset()
		{
			// Only the two-player flag is reset; the objective variable and event keep their
			// values.
			twoPlayerModeFlags = TwoPlayerModeFlags.None;
		}

		//-----------------------------------------------------------------------------------------
		public override void Awake()
		{
			// Deactivates and unsubscribes at FSM start, so the interactable stays inert until
			// entry; objective must already hold an Interactable here.
			DeactivateInteractable();
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			base.OnEnter();
			Initialize();
		}

		//-----------------------------------------------------------------------------------------
		public override void OnExit()
		{
			Cleanup();
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnd()
		{
			Cleanup();
		}

		//-----------------------------------------------------------------------------------------
		private void Cleanup()
		{
			TearDown();
		}

		//-----------------------------------------------------------------------------------------
		private void OnInteract()
		{
			// An interact event with the wrong players inside is ignored, and the action keeps
			// waiting.
			if (CanInteract())
			{
				ObjectiveCleared();
			}
		}

		//-----------------------------------------------------------------------------------------
		private void ObjectiveCleared()
		{
			// Tears down before sending the event, so the interactable is inactive and
			// unsubscribed before the FSM leaves the state.
			Cleanup();

			if (objectiveCleared != null)
			{
				Fsm.Event(objectiveCleared);
			}

			Finish();
		}

		//-----------------------------------------------------------------------------------------
		private void ActivateInteractable()
		{
			// Subscribes three handlers; callers pair this with DeactivateInteractable so the
			// handlers are not attached twice.
			interactable.Activate();
			interactable.OnTriggerEnter.AddListener(OnTriggerEnter);
			interactable.OnTriggerExit.AddListener(OnTriggerExit);
			interactable.OnInteract.AddListener(OnInteract);
		}

		//-----------------------------------------------------------------------------------------
		private void DeactivateInteractable()
		{
			// Called from Awake, TearDown and OnGameMode to undo ActivateInteractable.
			interactable.Deactivate();
			interactable.OnTriggerEnter.RemoveListener(OnTriggerEnter);
			interactable.OnTriggerExit.RemoveListener(OnTriggerExit);
			interactable.OnInteract.RemoveListener(OnInteract);
		}

		//-----------------------------------------------------------------------------------------
		private void OnTriggerEnter(GameEntity triggeringEntity)
		{
			CheckTriggerConditions();
		}

		//-----------------------------------------------------------------------------------------
		private void OnTriggerExit(GameEntity triggeringEntity)
		{
			CheckTriggerConditions();
		}

		//-----------------------------------------------------------------------------------------
		private void CheckTriggerConditions()
		{
			// Reads the property once, so every check below uses the same object.
			Interactable interactable = this.interactable;

			// Outside two-player mode, or when both players are not required, this method neither
			// shows nor hides anything.
			if (IsTwoPlayerMode())
			{
				GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
				GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

				bool player1Triggered = interactable.triggeringEntities.Contains(player1);
				bool player2Triggered = interactable.triggeringEntities.Contains(player2);

				if (RequiresBothPlayers())
				{
					// With both players inside, the waiting instruction is hidden because the next
					// interaction can succeed; with only one inside, it is shown; with neither, it
					// is hidden.
					if (player1Triggered && player2Triggered)
					{
						HideWaitingEmoji();
						return;
					}
					else if (player1Triggered)
					{
						ShowWaitingEmoji(player1);
						return;
					}
					else if (player2Triggered)
					{
						ShowWaitingEmoji(player2);
						return;
					}
					
					HideWaitingEmoji();
					return;
				}
			}
		}

		//-----------------------------------------------------------------------------------------
		private void Initialize()
		{
			// Tracking and activation happen before the flags are copied and the mode is applied;
			// OnGameMode then re-activates the interactable immediately.
			TrackObjective(interactable.transform);
			ActivateInteractable();
			// Hands the two-player requirement to the interactable as well as using it in this
			// action's own checks.
			interactable.twoPlayerModeFlags = twoPlayerModeFlags;
			Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
			// Applies the current mode right away rather than waiting for the next mode change.
			OnGameMode(null, Contexts.sharedInstance.gameState.gameMode.value);
		}

		//-----------------------------------------------------------------------------------------
		private void TearDown()
		{
			UntrackObjective(interactable.transform);
			DeactivateInteractable();
			// Mirrors Initialize, so no mode listener or on-screen instruction outlives the state.
			Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this, false);
			HideWaitingEmoji();
		}

		//-----------------------------------------------------------

		private bool RequiresBothPlayers()
		{
			return twoPlayerModeFlags == TwoPlayerModeFlags.RequiresBothPlayers;
		}

		//-----------------------------------------------------------

		private bool IsTwoPlayerMode()
		{
			return Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer;
		}

		//-----------------------------------------------------------------------------------------
		private bool CanInteract()
		{
			// Player 0's entity is fetched in every mode, because single player checks only that
			// player.
			GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

			if (IsTwoPlayerMode())
			{
				GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
				
				bool player1Triggered = interactable.triggeringEntities.Contains(player1);
				bool player2Triggered = interactable.triggeringEntities.Contains(player2);

				if (RequiresBothPlayers())
				{
					// Example: in two-player mode with player 0 inside and player 1 outside, this
					// returns false when both are required and true otherwise.
					return player1Triggered && player2Triggered;
				}
				else
				{
					return player1Triggered || player2Triggered;
				}
			}
			else
			{
				// In single player, only player 0 being inside counts, whatever other entities are
				// in the trigger.
				return interactable.triggeringEntities.Contains(player1);
			}
		}

		//-----------------------------------------------------------------------------------------
		//	Shows an emoji while waiting for another player
		private void ShowWaitingEmoji(GameEntity waitingGameEntity)
		{
			Contexts.sharedInstance.gUI.gUIBase.value.ShowTwoPlayerInstruction();
		}

		private void HideWaitingEmoji()
		{
			Contexts.sharedInstance.gUI.gUIBase.value.HideTwoPlayerInstruction();
		}

		public void OnGameMode(GameStateEntity entity, GameMode value)
		{
			// Deactivating before activating re-subscribes from scratch on each mode change
			// without adding duplicate listeners.
			DeactivateInteractable();
			ActivateInteractable();
			// Leaving two-player mode removes any waiting instruction, which only applies to two
			// players.
			if (value == GameMode.SinglePlayer) {
				HideWaitingEmoji();
			}
		}
	}
}
