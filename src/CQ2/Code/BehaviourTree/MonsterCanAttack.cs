/*
 * Monster attack-readiness condition that succeeds only when the unit data gives a positive attack
 * range and interval, neither the unit flags nor the unit constraints forbid attacking, and
 * strictly more than attackInterval has passed since lastAttackTime.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterCanAttack : Conditional
    {
        public SharedGameEntity entity;
        public SharedFloat attackInterval;
        public SharedFloat lastAttackTime;
        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            if (e.unit.data.attackRange > 0f &&
                e.unit.data.attackInterval > 0f &&
                !Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotAttack) &&
                !Utils.HasUnitConstraint(e.unit.data.unitConstraints, UnitConstraints.CannotAttack) &&
                Time.time > lastAttackTime.Value + attackInterval.Value)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
