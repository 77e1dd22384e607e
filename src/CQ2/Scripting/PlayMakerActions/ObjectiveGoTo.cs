/*
 * Clears an objective when players reach a trigger that only reacts to players. On enter it
 * activates the trigger, subscribes to its enter and exit events, tracks it and listens for game
 * mode changes. In single player, entry by player 0 clears the objective. In two-player mode,
 * either player inside is enough, unless both are required; then the waiting instruction shows
 * until both are in. Cleanup reverses every step and runs on exit, on end and on clear.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectiveGoTo : ObjectiveActionBase, IGameModeListener
	{
		public FsmEvent objectiveCleared;

		[RequiredField]
		public GameTrigger trigger;

		public TriggerActivationEnum activationType;
		public TwoPlayerModeFlags twoPlayerModeFlags;

		//-----------------------------------------------------------------------------------------
		public override void Reset()
		{
			objectiveCleared = null;
			trigger = null;
			activationType = TriggerActivationEnum.Enter;
			twoPlayerModeFlags = TwoPlayerModeFlags.None;
		}

		//-----------------------------------------------------------------------------------------
		public override void Awake()
		{
			// Keeps the trigger inactive from FSM start until this state is entered.
			trigger.Deactivate();
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			base.OnEnter();
			trigger.filterType = TriggerFilterEnum.Player;
			trigger.Activate();
			trigger.OnTriggerEnter.AddListener(TriggerEnterDelegate);
			trigger.OnTriggerExit.AddListener(TriggerExitDelegate);

			TrackObjective(trigger.transform);

			Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
			// Passes the current mode directly, so the trigger's layer and collider match it
			// straight away instead of waiting for a mode change.
			OnGameMode(null, Contexts.sharedInstance.gameState.gameMode.value);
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

		/// <summary>
		/// Created once and reused, so AddListener and RemoveListener receive the very same
		/// delegate instance.
		/// </summary>
		private System.Action<GameEntity> _triggerEnterDelegate;
		private System.Action<GameEntity> TriggerEnterDelegate
		{
			get
			{
				if (_triggerEnterDelegate == null) _triggerEnterDelegate = OnTriggerEnter;
				return _triggerEnterDelegate;
			}
		}

		private System.Action<GameEntity> _triggerExitDelegate;
		private System.Action<GameEntity> TriggerExitDelegate
		{
			get
			{
				if (_triggerExitDelegate == null) _triggerExitDelegate = OnTriggerExit;
				return _triggerExitDelegate;
			}
		}

		//-----------------------------------------------------------------------------------------
		private void OnTriggerEnter(GameEntity triggeringEntity)
		{
			// Player id 0; in single player this is the only entity that can clear the objective.
			GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

			if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer
			    && triggeringEntity == player1)
			{
				ObjectiveCleared();
			}

			if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer)
			{
				GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

				// Occupancy comes from the trigger's current list rather than from
				// triggeringEntity, so a player who entered earlier and stayed still counts.
				bool player1Triggered = trigger.triggeringEntities.Contains(player1);
				bool player2Triggered = trigger.triggeringEntities.Contains(player2);
				bool readyToTriggerQuest = false;

				if (RequiresBothPlayers())
				{
					// Example: player 0 waiting inside and player 1 arriving gives true and clears
					// the objective; with only one inside, the waiting instruction is shown
					// instead.
					readyToTriggerQuest = player1Triggered && player2Triggered;
					if(! readyToTriggerQuest)
					{
						ShowWaitingEmoji();
					}
				}
				else
				{
					readyToTriggerQuest = player1Triggered || player2Triggered;
				}

				if (readyToTriggerQuest)
				{
					ObjectiveCleared();
				}
			}
		}

		//-----------------------------------------------------------------------------------------
		private void OnTriggerExit(GameEntity triggeringEntity)
		{
			// Any exit hides the waiting instruction, even when the other player is still inside;
			// the next enter shows it again if needed.
			HideWaitingEmoji();
		}

		//-----------------------------------------------------------------------------------------
		private void ObjectiveCleared()
		{
			// Cleanup runs before the event, so the trigger is deactivated and unsubscribed before
			// the FSM transitions and cannot fire again.
			Cleanup();

			if (objectiveCleared != null)
			{
				Fsm.Event(objectiveCleared);
			}

			Finish();
		}

		//-----------------------------------------------------------------------------------------
		private void Cleanup()
		{
			trigger.Deactivate();
			trigger.OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
			trigger.OnTriggerExit.RemoveListener(TriggerExitDelegate);

			UntrackObjective(trigger.transform);
			Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this, false);

			HideWaitingEmoji();
		}

		//-----------------------------------------------------------

		public void OnGameMode(GameStateEntity entity, GameMode value)
		{
			// The trigger collider turns solid only when both players are required in two-player
			// mode; every other combination restores it as a trigger on the Trigger layer.
			if (RequiresBothPlayers() && IsTwoPlayerMode()) {
				//	First, remove it
				trigger.gameObject.layer = Constants.Layer.LandBoundary;
				trigger.collider.isTrigger = false;
			}
			else {
				//	Add it back, if it's been removed
				trigger.gameObject.layer = Constants.Layer.Trigger;
				trigger.collider.isTrigger = true;
			}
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

		private void ShowWaitingEmoji() {
			Contexts.sharedInstance.gUI.gUIBase.value.ShowTwoPlayerInstruction();
		}

		private void HideWaitingEmoji() {
			Contexts.sharedInstance.gUI.gUIBase.value.HideTwoPlayerInstruction();
		}
	}
}
