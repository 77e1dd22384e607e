/*
 * PlayMaker action that puts an interactable in a portal's place. It deactivates the portal
 * trigger, moves the interactable onto the portal's position, and finishes.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest-Technical")]
    public class ReplacePortalTrigger : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(PortalTrigger))]
        public FsmObject portalTriggerObject;

        [RequiredField]
        [ObjectType(typeof(Interactable))]
        public FsmObject interactableObject;

        /// <summary>
        /// Both objects are read from the FSM values each time they are used. A value of another
        /// type becomes null through the as cast.
        /// </summary>
        private PortalTrigger portalTrigger => portalTriggerObject.RawValue as PortalTrigger;
        private Interactable interactable => interactableObject.RawValue as Interactable;
        
        public override void OnEnter()
        {
            portalTrigger.Deactivate();
            interactable.transform.position = portalTrigger.transform.position;

            Finish();
        }
    }
}
