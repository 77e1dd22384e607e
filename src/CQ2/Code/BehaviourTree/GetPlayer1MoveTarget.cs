/*
 * Action that copies the input context's move-target transform into storeIn. The value is read
 * without a presence check, so a tree should run Player1HasMoveTarget first.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Mobile")]
    [TaskDescription("Stores the player's move target in a variable.")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class GetPlayer1MoveTarget : Action
    {
        public SharedGameEntity entity;
        public SharedTransform storeIn;
        public override TaskStatus OnUpdate()
        {
            var playerEntity = entity.Value;
            storeIn.Value = Contexts.sharedInstance.input.inputMoveTarget.value;
            return TaskStatus.Success;
        }
    }
}
