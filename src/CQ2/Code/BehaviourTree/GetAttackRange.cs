/*
 * Action that stores the value of the entity's attackRange component in storeIn, not the unit-data
 * range that the attack conditions check; it always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Entity")]
    public class GetAttackRange : Action
    {
        public SharedGameEntity entity;
        public SharedFloat storeIn;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            storeIn.Value = e.attackRange.value;
            return TaskStatus.Success;
        }
    }
}
