/*
 * Behavior-tree action that writes the entity held in targetEntity into the companion AI state of
 * the entity held in entity, then always succeeds, even when that target value is null.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionSetTarget : Action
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
            e.companionAIState.target = targetEntity.Value;
            return TaskStatus.Success;
        }
    }
}
