/*
 * Condition that succeeds while the shared entity is in combat mode and fails otherwise; the flag
 * is read fresh on every tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityIsInCombatMode : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            if (!entity.Value.isInCombatMode)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success; 
        }
    }
}
