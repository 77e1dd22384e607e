/*
 * Condition that succeeds while the entity's rolling flag is set and fails otherwise, so other
 * branches can wait until a roll ends.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class PlayerIsRolling : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            if(!e.isRolling)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
