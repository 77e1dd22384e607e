/*
 * Behavior Designer action that makes a companion attack its target. It stops the companion moving
 * and issues an attack command aimed from the companion toward the target. It returns Success on
 * the same tick.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Cat Quest/Companion")]
    public class CompanionAttack : global::BehaviorDesigner.Runtime.Tasks.Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;
        
        public override TaskStatus OnUpdate()
        {
            var companion = entity.Value;
            var target = targetEntity.Value;
            
            companion.isMoving = false;
            var direction = target.view.transform.position - companion.view.transform.position;
            // Only the heading reaches the command, stamped with the current game time. A target
            // at the companion's exact position yields a zero direction.
            companion.ReplaceAttackCommand(direction.normalized, Time.time);

            return TaskStatus.Success;
        }
    }
}
