/*
 * Adds load, end, pause, resume and cancel hooks that subclasses can override. Load and End set
 * the Entered flag, and pause and resume hooks fire only while that flag is set.
 */
using HutongGames.PlayMaker;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CQFsmStateAction : FsmStateAction
    {
        public virtual void OnLoad()
        {
        }

        public virtual void OnEnd()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnCancel()
        {
        }

        public void Load()
        {
            OnLoad();
            // Set after OnLoad runs, so the hook still sees the flag as it was before loading.
            Entered = true;
        }

        public void End()
        {
            OnEnd();
            Entered = false;
        }

        public void Cancel()
        {
            OnCancel();
        }

        public void Pause()
        {
            // Pause and Resume do nothing unless Load ran and End has not run since; Cancel leaves
            // the flag alone.
            if (Entered) OnPause();
        }

        public void Resume()
        {
            if (Entered) OnResume();
        }

        /// <summary>
        /// True when the FSM's owner object carries a QuestController.
        /// </summary>
        protected bool isQuest => Fsm.GameObject.GetComponent<QuestController>() != null;
    }
}
