/*
 * Condition for a monster roll, which needs all four of these: the unit's prefab is named exactly
 * "Humanoid", its roll interval is positive, its AI-state roll timer is at or below zero, and it
 * is not attacking.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterCanRoll : Conditional
    {
        public SharedGameEntity entity;
        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            bool isHumanoid = e.unit.data.prefab.name == "Humanoid";
            bool canRoll = e.unit.data.rollInterval > 0f;
            // The timer is only read here; nothing in this task counts it down.
            bool canActivateRoll = e.aIState.rollTimer <= 0f;
            bool isAttacking = e.isAttacking;

            if (isHumanoid && canRoll && canActivateRoll && !isAttacking)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
