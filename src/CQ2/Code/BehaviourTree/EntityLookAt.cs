/*
 * Action that turns the entity toward targetEntity by writing the unit vector between their view
 * positions into the facing component; it fails without turning when the target is killed or
 * despawned.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityLookAt : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;
        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            GameEntity target = targetEntity.Value;
            if (target.isKilled || target.isDespawned)
                return TaskStatus.Failure;

            Vector3 direction = target.view.transform.position - e.view.transform.position;
            // If both positions coincide, Normalize leaves a zero vector.
            direction.Normalize();
            e.facing.value = direction;
            return TaskStatus.Success;
        }
    }
}
