/*
 * Attack-readiness condition that fails when the unit data's attack range or interval is zero, and
 * otherwise succeeds only once strictly more than the interval has passed since lastAttackTime.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityCanAttack : Conditional
    {
        public SharedGameEntity entity;
        public SharedFloat lastAttackTime;
        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            if (e.unit.data.attackRange == 0f || e.unit.data.attackInterval == 0f)
                return TaskStatus.Failure;

            // With lastAttackTime 10 and interval 2, Time.time 12 fails and 12.01 succeeds.
            if (Time.time > lastAttackTime.Value + e.unit.data.attackInterval)
                return TaskStatus.Success;

            return TaskStatus.Failure;
        }
    }
}
