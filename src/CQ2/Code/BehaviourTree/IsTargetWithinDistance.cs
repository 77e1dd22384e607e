/*
 * Condition like the entity-based distance check, but measured against a shared Transform such as
 * the input move or attack target; it succeeds when strictly closer than distance.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class IsTargetWithinDistance : Conditional
    {
        public SharedGameEntity entity;
        public SharedTransform targetTransform;
        public SharedFloat distance;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            // Comparing squares avoids taking a square root.
            if ((targetTransform.Value.position - e.view.transform.position).sqrMagnitude < distance.Value * distance.Value)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
