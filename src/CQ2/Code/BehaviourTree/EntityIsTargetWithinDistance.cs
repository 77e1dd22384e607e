/*
 * Condition that succeeds when the view transforms of entity and targetEntity are strictly closer
 * together than distance.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityIsTargetWithinDistance : Conditional
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;
        public SharedFloat distance;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            // Squared lengths are compared to avoid a square root; distance 3 gives a threshold of
            // 9, so a gap of exactly 3 fails.
            if((targetEntity.Value.view.transform.position - e.view.transform.position).sqrMagnitude < distance.Value * distance.Value)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
