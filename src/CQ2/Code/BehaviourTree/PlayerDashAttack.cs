/*
 * Action that behaves like PlayerAttack unless the entity's unit flags include CannotDashAttack;
 * in that case it fails and leaves movement and commands untouched.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class PlayerDashAttack : Action
    {
        public SharedGameEntity entity;
        public SharedTransform targetTransform;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            if(!e.unitFlags.value.HasFlag(UnitFlags.CannotDashAttack))
            {
                e.isMoving = false;

                // The direction is normalized so only its heading reaches the command, and the
                // command is stamped with Time.time.
                Vector3 direction = targetTransform.Value.position - entity.Value.position.value;
                e.ReplaceAttackCommand(direction.normalized, Time.time);
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
