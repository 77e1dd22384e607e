/*
 * Action that copies the target stored in the entity's AI state into the shared targetEntity so
 * later tasks can read it; it always succeeds, even when that target is null.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Entity")]
    public class EntityGetAIStateTarget : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;

        public override void OnReset()
        {
            entity = null;
            targetEntity = null;
        }
        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            targetEntity.Value = e.aIState.target;
            return TaskStatus.Success;
        }
    }
}
