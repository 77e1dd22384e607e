/*
 * Plays the named animation on an animated quest object and keeps the state running until the
 * object calls the completion callback, which finishes the action.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class ObjectPlayAnimation : FsmStateAction
    {
        public AnimatedQuestObject questObject;
        public string animationName;

        public override void OnEnter ( )
        {
            this.questObject.PlayAnimation(animationName, OnComplete);
        }

        void OnComplete ( )
        {
            Finish();
        }
    }
}
