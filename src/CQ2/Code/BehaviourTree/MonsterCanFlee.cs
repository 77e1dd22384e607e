/*
 * Condition that succeeds when the unit data gives a flee radius above zero and the monster is not
 * in the middle of an attack; a zero or negative radius always fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using UnityEngine.Scripting.APIUpdating;
namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterCanFlee : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            bool canFlee = e.unit.data.fleeRadius > 0f;
            bool isAttacking = e.isAttacking;
            if(!canFlee || isAttacking)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success; 
        }
    }
}
