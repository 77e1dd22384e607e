/*
 * PlayMaker action that spawns an NPC from UnitData at a transform's position. It records the NPC
 * in the scripting context under the storeResult variable's name, tied to the FSM's quest. OnEnter
 * creates and stores the unit, then waits for the spawned notification. OnSpawned finishes the
 * state, at once with nowait or after a 0.3 second delay. OnEnd and OnCancel despawn the stored
 * unit and drop it from the context. OnLoad recreates it without waiting.
 */
using CatQuest.Data;
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class UnitSpawnUnit : CQFsmStateAction, ISpawnedListener
    {
        [RequiredField]
        [ObjectType(typeof(UnitData))]
        public FsmObject unitData;

        [RequiredField]
        [ObjectType(typeof(Transform))]
        public FsmObject spawnPosition;

        public FsmBool facePlayerCharacter;

        [HideIf("IsNotFacePlayerCharacter")] 
        public PlayerCharacter playerCharacter;
        
        [HideIf("IsFacePlayerCharacter")] 
        public FsmBool faceRight;
        [HideIf("IsFacePlayerCharacter")] 
        public FsmBool faceBack;
        
        public FsmBool nowait;

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        public FsmObject storeResult;

        /// <summary>
        /// Entity created by the latest SpawnUnit; OnSpawned unregisters from it.
        /// </summary>
        private GameEntity entity;

        public override void Reset()
        {
            unitData = null;
            spawnPosition = null;
            faceRight = true;
            faceBack = false;
            nowait = false;
            storeResult = null;
        }

        public override void OnEnter()
        {
            SpawnUnit();
            StoreUnitInContext();
            entity.AddSpawnedListener(this);
        }

        public void OnSpawned(GameEntity e)
        {
            entity.RemoveSpawnedListener(this);

            if (nowait.Value)
            {
                OnSpawnComplete();
            }
            else
            {

                DOTween.Sequence()
                    .AppendInterval(0.3f)
                    .AppendCallback(() =>
                    {
                        OnSpawnComplete();
                    });
            }
        }

        public override void OnEnd()
        {
            DespawnUnit();
            DestroyUnitInContext();
        }

        public override void OnLoad()
        {
            SpawnUnit();
            StoreUnitInContext();
        }

        public override void OnCancel()
        {
            DespawnUnit();
            DestroyUnitInContext();
        }

        public void OnSpawnComplete()
        {
            Finish();
        }

        private void SpawnUnit()
        {
            var assetData = unitData.RawValue as UnitData;
            var position = (spawnPosition.Value as Transform).position;
            Vector2 facing;
            if (facePlayerCharacter.Value)
            {
                // Facing the player uses the normalized direction from the spawn point to that
                // player character's view, converted to Vector2. Otherwise facing comes from the
                // right and back flags.
                var player = ScriptingUtils.GetPlayerEntity(playerCharacter);
                facing = (player.view.transform.position - position).normalized;
            }
            else
            {
                facing = ScriptingUtils.GetFacing(faceRight.Value, faceBack.Value);
            }

            entity = Contexts.sharedInstance.game.CreateNPC(assetData, position, facing, 0.3f);
        }

        private void DespawnUnit()
        {
            // The lookup goes by storeResult's name, so it reaches whatever unit is currently
            // stored under that name.
            var existingUnitEntity = ScriptingUtils.GetUnitInContext(storeResult.Name);
            if (existingUnitEntity != null)
            {
                existingUnitEntity.questUnit.entity.ReplaceDespawnCommand(0f);
            }
        }

        private void StoreUnitInContext()
        {
            // Needs a QuestController on the FSM's GameObject to supply the quest ID.
            ScriptingUtils.StoreUnitInContext(storeResult.Name, Fsm.GameObject.GetComponent<QuestController>().questID, entity);
        }

        private void DestroyUnitInContext()
        {
            ScriptingUtils.DestroyUnitInContext(storeResult.Name);
        }
    }
}
