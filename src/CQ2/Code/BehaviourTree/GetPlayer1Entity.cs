/*
 * Action that looks up the game entity with player id 0 and stores it in storeIn, which gives
 * other tasks a player reference; it always succeeds.
 */
using CQ2.Code;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Entity")]
    [TaskDescription("Get the Player 1 entity.")]
    public class GetPlayer1Entity : Action
    {
        // Store the controlled character
        public SharedGameEntity storeIn;

        public override TaskStatus OnUpdate()
        {
            storeIn.Value = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            return TaskStatus.Success;
        }
    }
}
