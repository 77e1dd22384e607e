/*
 * Turns a quest beacon off both when the state is entered and when OnLoad runs. DeactivateBeacon
 * deactivates the beacon, removes the listeners on its enter and exit events, and stops tracking
 * its tracker transform as an objective. OnEnter then finishes, while OnLoad does not call Finish.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class ObjectHideBeacon : ObjectiveActionBase
    {
        [RequiredField]
        [ObjectType(typeof( QuestBeacon ))]
        public FsmObject beaconObject;

        QuestBeacon beacon
        {
            get {
                return this.beaconObject.RawValue as QuestBeacon;
            }
        }

        public override void OnEnter ( )
        {
            this.DeactivateBeacon();
            Finish();
        }

        public override void OnLoad ( )
        {
            this.DeactivateBeacon();
        }

        private void DeactivateBeacon ( )
        {
            this.beacon.Deactivate();
            this.beacon.OnBeaconEnter.RemoveAll(true, true);
            this.beacon.OnBeaconExit.RemoveAll(true, true);

            UntrackObjective( this.beacon.trackerTransform );
        }
    }
}
