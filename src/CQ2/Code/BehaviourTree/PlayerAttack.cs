/*
 * Action that stops the entity moving, then adds or replaces its attack command with the current
 * time and the unit direction from its position component to targetTransform; it always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class PlayerAttack : Action
    {
        public SharedGameEntity entity;
        public SharedTransform targetTransform;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            e.isMoving = false;

            Vector3 direction = targetTransform.Value.position - entity.Value.position.value;
            e.ReplaceAttackCommand(direction.normalized, Time.time);
            return TaskStatus.Success;
        }
    }
}
