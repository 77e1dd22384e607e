/*
 * Runs one trial wave as an objective. It gathers every UnitSpawner under the wave object that the
 * TrialController returns for currentWave, marks each spawner's entity active for the quest,
 * tracks it, and counts the spawner-cleared callbacks. When that count reaches the number of
 * spawners, it cleans up, sends objectiveCleared if one is set, and finishes. An optional wave
 * finishes straight after setup, and its listeners stay attached until OnEnd runs Cleanup.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class TrialClearWave : ObjectiveActionBase
    {
        public FsmInt currentWave;
        [HideIf("IsOptional")]
        public FsmEvent objectiveCleared;
        public FsmBool optional;

        UnitSpawner[] spawners;
        int spawnersCleared;

        public override void Reset ( )
        {
            // The editor reset leaves the wave required and clears its event.
            this.objectiveCleared = null;
            this.optional = false;
        }

        public override void OnEnter ( )
        {
            base.OnEnter();

            // The TrialController has to be on the same GameObject as this FSM.
            TrialController trialController = this.Fsm.GameObject.GetComponent<TrialController>();
            this.spawners = trialController.GetWaveObject(this.currentWave.Value).GetComponentsInChildren<UnitSpawner>();

            for (int idx = 0; idx < this.spawners.Length; ++idx)
            {
                UnitSpawner spawner = this.spawners[idx];
                spawner.OnSpawnerCleared.AddListener(this.Spawner_OnSpawnerCleared, false);
                GameEntity entity = Contexts.sharedInstance.game.GetEntityWithSpawner(spawner);
                // The entity's count is set to the spawner's full UnitCount each time the wave
                // starts.
                entity.spawner.currentCount = spawner.UnitCount;
                entity.isActiveForQuest = true;
                entity.isOptional = optional.Value;
                // Copies the optional flag and hideMonsterTrackers onto each spawner entity.
                entity.isHideMonsterTracker = hideMonsterTrackers;

                TrackObjective( spawner.transform, true );
            }
            // Reset on every entry, so re-entering the state counts from zero.
            this.spawnersCleared = 0;

            if (optional.Value)
            {
                Finish();
            }
        }

        public override void OnEnd ( )
        {
            Cleanup();
        }

        /// <summary>
        /// Each spawner unsubscribes on its own first clear, so a second clear from the same
        /// spawner is not counted. With 3 spawners, AllSpawnersCleared runs on the third distinct
        /// clear.
        /// </summary>
        private void Spawner_OnSpawnerCleared ( UnitSpawner spawner )
        {
            spawner.OnSpawnerCleared.RemoveListener(this.Spawner_OnSpawnerCleared);

            UntrackObjective( spawner.transform );

            this.spawnersCleared++;

            if (this.spawnersCleared == this.spawners.Length)
            {
                this.AllSpawnersCleared();
            }
        }

        private void AllSpawnersCleared ( )
        {
            // Cleanup runs before the event, so every entity is inactive for the quest and
            // untracked before the FSM moves on.
            Cleanup();

            if (this.objectiveCleared != null)
            {
                Fsm.Event(this.objectiveCleared);
            }

            this.Finish();
        }

        /// <summary>
        /// Goes over all spawners, including ones already cleared, setting each entity's
        /// isActiveForQuest back to false and untracking its transform.
        /// </summary>
        private void Cleanup ( )
        {
            for (int idx = 0; idx < this.spawners.Length; ++idx)
            {
                UnitSpawner spawner = this.spawners[idx];
                spawner.OnSpawnerCleared.RemoveListener(this.Spawner_OnSpawnerCleared);
                GameEntity entity = Contexts.sharedInstance.game.GetEntityWithSpawner(spawner);
                entity.isActiveForQuest = false;

                UntrackObjective( spawner.transform );
            }
        }
        /// <summary>
        /// Used by the HideIf attribute to hide objectiveCleared when the wave is optional.
        /// </summary>
        public bool IsOptional()
        {
            return this.optional.Value;
        }
    }
}
