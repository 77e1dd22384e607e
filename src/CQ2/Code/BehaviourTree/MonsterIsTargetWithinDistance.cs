/*
 * Condition that succeeds when the position component of the AI-state target is strictly closer to
 * the entity's position than fleeDistance.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterIsTargetWithinDistance : Conditional
    {
        public SharedGameEntity entity;
        public SharedFloat fleeDistance;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            // The target is dereferenced without a null check, so EntityHasTarget should pass
            // first.
            Vector3 dir = e.aIState.target.position.value - e.position.value;
            float dist = fleeDistance.Value*fleeDistance.Value;
            if(dir.sqrMagnitude < dist)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
