/*
 * Calls Activate on the Interactable held in interactableObject as soon as the state is entered,
 * then finishes the action in that same call.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class ObjectActivateInteractable : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(Interactable))]
        public FsmObject interactableObject;
        Interactable interactable
        {
            get {
                // The as cast gives null when the stored object is not an Interactable.
                return this.interactableObject.RawValue as Interactable;
            }
        }

        public override void OnEnter ( )
        {
            this.interactable.Activate();

            this.Finish();
        }
    }
}
