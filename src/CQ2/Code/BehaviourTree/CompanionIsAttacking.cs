/*
 * Behavior Designer condition that reports whether the companion is busy attacking.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Cat Quest/Companion")]
    public class CompanionIsAttacking : global::BehaviorDesigner.Runtime.Tasks.Conditional
    {
        public SharedGameEntity entity;
        
        public override TaskStatus OnUpdate()
        {
            var companion = entity.Value;
            
            // An attack already in progress or an attack command still pending both count, so the
            // check fails only when both are absent.
            if (!companion.isAttacking && !companion.hasAttackCommand)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
