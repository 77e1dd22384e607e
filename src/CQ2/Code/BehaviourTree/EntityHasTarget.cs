/*
 * Condition that succeeds when the entity's AI state holds a target and fails when it is null;
 * tasks that dereference that target rely on this check.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityHasTarget : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            if (entity.Value.aIState.target == null)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
