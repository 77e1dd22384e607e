/*
 * Action that picks a random point inside the spawn area of the spawner linked to the entity and
 * stores it in targetPosition. Without a spawner reference the variable keeps its old value, but
 * the task still succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class GetPointInSpawner : Action
    {
        public SharedGameEntity entity;
        public SharedVector3 targetPosition;
        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            if(e.hasSpawnerRef)
            {
                targetPosition.Value = e.spawnerRef.value.spawner.link.GetRandomPointInSpawnArea();
            }
            return TaskStatus.Success;
        }
    }
}
