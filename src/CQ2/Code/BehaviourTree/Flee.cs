/*
 * Companion action that moves away from the player entity with player id 0. It returns Running
 * while it steers, and returns Success with movement stopped once the entity is more than 0.5
 * units away.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class Flee : Action
    {
        public SharedGameEntity entity;
        private Vector3 fleeDirection;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            var playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

            fleeDirection = e.position.value - playerEntity.position.value;

            if (fleeDirection.sqrMagnitude > 0.25f)
            {
                e.isMoving = false;
                return TaskStatus.Success;
            }
            // An exact overlap gives no direction, so a random one with both parts in [0, 1] is
            // used instead.
            if(fleeDirection.sqrMagnitude <= Mathf.Epsilon)
            {
                fleeDirection = new Vector3(UnityEngine.Random.value, UnityEngine.Random.value, 0f);
            }

            // A 25 degree turn about z curves the path.
            fleeDirection = (Quaternion.Euler(0f, 0f, 25f) * fleeDirection);
            fleeDirection.Normalize();


            e.isMoving = true;
            e.facing.value = fleeDirection;
            e.moveDirection.value = fleeDirection;

            return TaskStatus.Running;
        }
    }
}
