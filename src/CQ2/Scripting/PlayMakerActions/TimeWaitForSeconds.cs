/*
 * PlayMaker action that waits a number of seconds, optionally with player input blocked and the
 * game half paused, then sends finishEvent and finishes. OnEnter starts the timer, and OnUpdate
 * adds frame time until it reaches the duration and calls Complete. OnExit covers leaving the
 * state early. The completed flag makes control come back once, from Complete or from OnExit.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class TimeWaitForSeconds : CQFsmStateAction
    {
        [RequiredField]
        public FsmFloat time;

        public FsmEvent finishEvent;
        public FsmBool removePlayerControl;

        /// <summary>
        /// Seconds elapsed since OnEnter. For a time of 1.0 at 60 fps, completion lands around the
        /// 60th update.
        /// </summary>
        private float timer;
        private bool completed;

        public override void Reset()
        {
            time = 1.0f;
            finishEvent = null;
            removePlayerControl = false;
        }

        public override void OnEnter()
        {
            // Zero or negative durations finish at once without touching player control, so
            // nothing needs restoring later.
            if (time.Value <= 0f)
            {
                completed = true;
                Fsm.Event(finishEvent);
                Finish();
                return;
            }

            timer = 0f;
            completed = false;

            if (removePlayerControl.Value)
            {
                // Every push and pause here must be matched by the pop and unpause in Complete or OnExit.
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            }
        }

        public override void OnUpdate()
        {
            if (completed)
            {
                return;
            }
            
            // Time.deltaTime is scaled, so the wait stretches or shrinks with Unity's time scale.
            timer += Time.deltaTime;
            if (timer >= time.Value)
            {
                Complete();
            }
        }

        public override void OnExit()
        {
            base.OnExit();

            // Leaving the state before the timer runs out restores control taken in OnEnter.
            if (!completed)
            {
                completed = true;
                if (removePlayerControl.Value)
                {
                    Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                    Contexts.sharedInstance.gameState.CreateUnpauseCommand();
                }
            }
        }

        private void Complete()
        {
            completed = true;
            if (finishEvent != null)
            {
                Fsm.Event(finishEvent);
            }

            // Control is popped after the event and Finish. The flag is already set, so an OnExit
            // that follows does not pop a second time.
            Finish();

            if (removePlayerControl.Value)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            }
        }
    }
}
