/*
 * Turns a quest beacon on and keeps its objective tracker in step with whether anything is inside
 * the beacon. ActivateBeacon, run from both OnEnter and OnLoad, subscribes BeaconStateUpdated to
 * the beacon's enter and exit events, activates the beacon and evaluates it once. OnEnter then
 * finishes while the listeners stay attached. OnEnd deactivates the beacon, removes those
 * listeners and stops tracking.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class ObjectShowBeacon : ObjectiveActionBase
    {
        [RequiredField]
        [ObjectType(typeof(QuestBeacon))]
        public FsmObject beaconObject;

        QuestBeacon beacon
        {
            get {
                return this.beaconObject.RawValue as QuestBeacon;
            }
        }

        public override void OnEnter ( )
        {
            this.ActivateBeacon();
            Finish();
        }

        public override void OnLoad ( )
        {
            this.ActivateBeacon();
        }

        public override void OnEnd ( )
        {
            this.DeactivateBeacon();
        }

        void ActivateBeacon ( )
        {
            this.beacon.OnBeaconEnter.AddListener( this.BeaconStateUpdated, false );
            this.beacon.OnBeaconExit.AddListener( this.BeaconStateUpdated, false );

            this.beacon.Activate();
            // Called once with null so that tracking matches the beacon's current occupants
            // straight away, instead of waiting for the first enter or exit.
            this.BeaconStateUpdated( null );
        }

        void DeactivateBeacon ( )
        {
            this.beacon.Deactivate();
            this.beacon.OnBeaconEnter.RemoveListener( this.BeaconStateUpdated );
            this.beacon.OnBeaconExit.RemoveListener( this.BeaconStateUpdated );

            UntrackObjective( this.beacon.trackerTransform );
        }

        /// <summary>
        /// The beacon is tracked while it is empty and untracked once any entity is inside: a count
        /// of 0 tracks, and a count of 1 untracks. The entity argument is not used.
        /// </summary>
        void BeaconStateUpdated ( GameEntity entity )
        {
            if (this.beacon.triggeringEntities.Count > 0)
            {
                UntrackObjective( this.beacon.trackerTransform );
            }
            else
            {
                TrackObjective( this.beacon.trackerTransform, false );
            }
        }

    }
}
