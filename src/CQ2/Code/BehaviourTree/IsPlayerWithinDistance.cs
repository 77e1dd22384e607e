/*
 * Condition that succeeds when the entity's view is strictly closer than distance to the view of
 * the player entity with id 0.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class IsPlayerWithinDistance : Conditional
    {
        public SharedGameEntity entity;
        public SharedFloat distance;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            // Squared lengths are compared, so distance 4 means a squared gap under 16.
            if((e.view.transform.position - player.view.transform.position).sqrMagnitude < distance.Value * distance.Value)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
