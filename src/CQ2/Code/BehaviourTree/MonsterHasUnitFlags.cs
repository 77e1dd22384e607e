/*
 * Condition that succeeds when Utils.HasUnitFlag accepts the flags chosen in the inspector field
 * unitFlags against the entity's current unitFlags value, and fails otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterHasUnitFlags : Conditional
    {
        public SharedGameEntity entity;
        public UnitFlags unitFlags;
        public override TaskStatus OnUpdate()
        {
            if(!Utils.HasUnitFlag(entity.Value.unitFlags.value, unitFlags))
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success; 
        }
    }
}
