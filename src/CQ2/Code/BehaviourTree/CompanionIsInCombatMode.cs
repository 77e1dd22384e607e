/*
 * Behavior-tree condition for a companion that reads the shared entity's combat-mode flag on each
 * tick, returning Success while it is set and Failure otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionIsInCombatMode : Conditional
    {
        public SharedGameEntity entity;
        public override TaskStatus OnUpdate()
        {
            if(!entity.Value.isInCombatMode)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
