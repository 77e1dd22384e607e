/*
 * Behavior-tree action that fires the attack animator trigger on the entity's view controller and
 * records Time.time in the shared lastAttackTime. The attack-readiness conditions here compare
 * against that time, so the two must share the same variable; it always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityAttack : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;
        public SharedFloat lastAttackTime;


        public override void OnReset()
        {
            entity = null;
            targetEntity = null;
            lastAttackTime = 0f;
        }
        public override TaskStatus OnUpdate()
        {
            var unitViewController = entity.Value.unitViewController;
            unitViewController.value.SetAnimatorTrigger(Constants.AnimatorHash.AttackTrigger);
            lastAttackTime.Value = Time.time;
            return TaskStatus.Success;
        }
    }
}
