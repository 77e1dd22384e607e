/*
 * Waits until the required players are inside an Interactable's trigger and interact with it, then
 * sends an optional FSM event and finishes. Entering the state subscribes to the interactable's
 * trigger-enter, trigger-exit and interact events, copies this action's two-player flags onto it,
 * and registers the action as a game-mode listener. TearDown, run on finishing and again in
 * OnExit, undoes all of that. In two-player mode with RequiresBothPlayers, trigger changes show
 * the GUI's two-player instruction while only one player is inside and hide it when neither is.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class ObjectInteract : FsmStateAction, IGameModeListener
    {
        [RequiredField]
        [ObjectType(typeof( Interactable ))]
        public FsmObject interactable;
        public FsmEvent OnInteractEvent;

        /// <summary>
        /// Each delegate is created on first use and then reused, so AddListener and RemoveListener
        /// are always passed the same instance.
        /// </summary>
        System.Action<GameEntity> _triggerEnterDelegate;
        System.Action<GameEntity> _triggerExitDelegate;
        System.Action _interactDelegate;
        System.Action<GameEntity> TriggerEnterDelegate => _triggerEnterDelegate != null ? _triggerEnterDelegate : (_triggerEnterDelegate = this.OnTriggerEnter);
        System.Action<GameEntity> TriggerExitDelegate => _triggerExitDelegate != null ? _triggerExitDelegate : (_triggerExitDelegate = this.OnTriggerExit);
        System.Action InteractDelegate => _interactDelegate != null ? _interactDelegate : (_interactDelegate = this.OnInteract);

        /// <summary>
        /// Only the exact value RequiresBothPlayers makes both players necessary; any other value
        /// lets either player interact in two-player mode.
        /// </summary>
        public TwoPlayerModeFlags twoPlayerModeFlags;

        GameEntity waitingPlayer;
        WorldUIEmojiViewController emojiViewController;

        Interactable GetInteractable ( )
        {
            return this.interactable.RawValue as Interactable;
        }

        /// <summary>
        /// The editor reset sets the flags to None, so by default one player is enough.
        /// </summary>
        public override void Reset ( )
        {
            this.twoPlayerModeFlags = TwoPlayerModeFlags.None;
        }

        public override void OnEnter ( )
        {
            this.Initialize();
        }

        public override void OnExit ( )
        {
            this.TearDown();
        }

        /// <summary>
        /// Re-checks the triggers right after subscribing, so players already inside when the state
        /// starts update the instruction without waiting for an enter event.
        /// </summary>
        void ActivateInteractable ( )
        {
            Interactable interactable = this.GetInteractable();
            interactable.OnTriggerEnter.AddListener(TriggerEnterDelegate, false);
            interactable.OnTriggerExit.AddListener(TriggerExitDelegate, false);
            interactable.OnInteract.AddListener(InteractDelegate, false);
            this.CheckTriggerConditions();
        }

        void DeactivateInteractable ( )
        {
            Interactable interactable = this.GetInteractable();
            interactable.OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
            interactable.OnTriggerExit.RemoveListener(TriggerExitDelegate);
            interactable.OnInteract.RemoveListener(InteractDelegate);
        }

        private void OnTriggerEnter ( GameEntity triggeringEntity )
        {
            this.CheckTriggerConditions();
        }

        private void OnTriggerExit ( GameEntity triggeringEntity )
        {
            this.CheckTriggerConditions();
        }

        /// <summary>
        /// Acts only in two-player mode when both players are required and not both are inside: one
        /// player inside shows the instruction, and none hides it. When both are inside, or when
        /// one player is enough, the instruction is left as it is.
        /// </summary>
        private void CheckTriggerConditions ( )
        {
            Interactable interactable = this.GetInteractable();

            if (this.IsTwoPlayerMode())
            {
                // Player ids 0 and 1 are the two players, and membership is read from the
                // interactable's triggeringEntities set.
                var player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
                var player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

                bool player1Triggering = interactable.triggeringEntities.Contains( player1 );
                bool player2Triggering = interactable.triggeringEntities.Contains( player2 );

                if (this.RequiresBothPlayers() && (!(player1Triggering && player2Triggering)))
                {
                    if (player1Triggering || player2Triggering)
                    {
                        this.ShowWaitingEmoji();
                    }
                    else
                    {
                        this.HideWaitingEmoji();
                    }
                }
            }
        }

        /// <summary>
        /// Interact events that fail CanInteract are ignored, and the state keeps waiting.
        /// </summary>
        void OnInteract ()
        {
            if (this.CanInteract())
            {
                this.FinishAction();
            }
        }

        /// <summary>
        /// The event is sent before Finish and TearDown, and TearDown removes the listeners so that
        /// later interacts reach nothing.
        /// </summary>
        void FinishAction ( )
        {
            if (this.OnInteractEvent != null)
            {
                Fsm.Event( this.OnInteractEvent );
            }

            this.Finish();
            this.TearDown();
        }

        /// <summary>
        /// The listeners are added here, then OnGameMode removes and re-adds them, so one copy of
        /// each stays attached. Calling OnGameMode with the current mode makes the first setup
        /// follow the same path as a later mode change.
        /// </summary>
        void Initialize ( )
        {
            this.ActivateInteractable();
            var iteractable = this.GetInteractable();
            iteractable.twoPlayerModeFlags = this.twoPlayerModeFlags;
            Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
            this.OnGameMode( null, Contexts.sharedInstance.gameState.gameMode.value );
        }

        void TearDown ( )
        {
            this.DeactivateInteractable();
            Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this);
            this.HideWaitingEmoji();
        }

        bool RequiresBothPlayers ( )
        {
            return this.twoPlayerModeFlags == TwoPlayerModeFlags.RequiresBothPlayers;
        }

        bool IsTwoPlayerMode ( )
        {
            return Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer;
        }

        /// <summary>
        /// In two-player mode, both ids must be inside when both are required, and otherwise either
        /// one is enough.
        /// </summary>
        bool CanInteract ( )
        {
            Interactable interactable = this.GetInteractable();
            var player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

            if (this.IsTwoPlayerMode())
            {
                var player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

                bool player1In = interactable.triggeringEntities.Contains( player1 );
                bool player2In = interactable.triggeringEntities.Contains( player2 );

                if (this.RequiresBothPlayers())
                {
                    return player1In && player2In;
                }
                else
                {
                    return player1In ||player2In;
                }
            }
            else
            {
                // Single player: only check if player one (arbitrary but whatever)
                return interactable.triggeringEntities.Contains( player1 );
            }
        }

        void ShowWaitingEmoji ( )
        {
            // Uses the GUI's two-player instruction rather than emojiViewController.
            Contexts.sharedInstance.gUI.gUIBase.value.ShowTwoPlayerInstruction();
        }

        void ShowEmoji ( AnimationClip clip )
        {
            if (this.emojiViewController == null)
            {
                this.emojiViewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIEmojiViewController>();
                this.emojiViewController.PlayAnimationLoop( clip );
            }
        }

        void HideWaitingEmoji ( )
        {
            Contexts.sharedInstance.gUI.gUIBase.value.HideTwoPlayerInstruction();
        }

        public override void OnUpdate ( )
        {
            if (this.emojiViewController != null)
            {
                this.emojiViewController.transform.position = this.waitingPlayer.position.value;
            }
        }

        /// <summary>
        /// Runs on every mode change and once from Initialize with a null entity. Removing before
        /// adding keeps one copy of each listener. Switching to single player hides the
        /// instruction, because CheckTriggerConditions does nothing outside two-player mode.
        /// </summary>
        public void OnGameMode ( GameStateEntity entity, GameMode value )
        {
            this.DeactivateInteractable();
            this.ActivateInteractable();

            if (value == GameMode.SinglePlayer)
            {
                this.HideWaitingEmoji();
            }
        }
    }
}
