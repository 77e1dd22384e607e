/*
 * Shows a list of quest objects, giving each one the tick count, the interval and a shared
 * completion callback. With nowait set, the action finishes right after the shows start. Otherwise
 * it waits for the first object to report completion, and can remove player control until then by
 * pushing an empty input state and a half pause. OnLoad calls the parameterless Show on each
 * object, and OnEnd hides them all again.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class ObjectShowObjects : CQFsmStateAction
    {
        [ArrayEditor(typeof( QuestObject ), "QuestObject")]
        public FsmArray questObjects;
        [HutongGames.PlayMaker.Tooltip("Use odd numbers only.")]
        public int ticks = 1;
        public float interval = 0.5f;
        public bool nowait = true;
        public FsmBool removePlayerControl;
        /// <summary>
        /// Guards OnComplete so that the input pop, the unpause and Finish run once, even though
        /// every object is given the same callback.
        /// </summary>
        private bool completed;

        public override void OnEnter ( )
        {
            this.completed = false;
            foreach (QuestObject questObject in this.questObjects.objectReferences)
            {
                // OnComplete is passed to every object; only its first call counts.
                questObject.Show(this.ticks, this.interval, this.OnComplete);
            }

            if (this.nowait)
            {
                // Called directly here, so the later callbacks from the objects hit the completed
                // guard.
                this.OnComplete();
            }
            else
            {
                if (removePlayerControl.Value)
                {
                    Contexts.sharedInstance.input.CreateInputStateCommand( InputStateCommand.Push, InputState.None );
                    Contexts.sharedInstance.gameState.CreatePauseCommand( PauseFlags.Half );
                }
            }
        }

        void OnComplete ( )
        {
            if (this.completed)
            {
                return;
            }
            this.completed = true;
            // Matches the push in OnEnter, which only happened when nowait was false and
            // removePlayerControl was set.
            if (this.nowait == false && removePlayerControl.Value)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand( InputStateCommand.Pop, InputState.None );
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            }

            Finish();
        }

        public override void OnLoad ( )
        {
            foreach (QuestObject questObject in this.questObjects.objectReferences)
            {
                questObject.Show();
            }
        }

        /// <summary>
        /// Reverses OnEnter and OnLoad by calling the parameterless Hide on every listed object.
        /// </summary>
        public override void OnEnd ( )
        {
            foreach (QuestObject questObject in this.questObjects.objectReferences)
            {
                questObject.Hide();
            }
        }
    }
}
