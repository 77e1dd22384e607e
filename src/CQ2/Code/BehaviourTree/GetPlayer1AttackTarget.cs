/*
 * Action that stores the view transform of the entity currently selected through input in storeIn.
 * It reads that selection without a presence check, so Player1HasAttackTarget should pass first.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Mobile")]
    [TaskDescription("Stores the player's attack target in a variable.")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class GetPlayer1AttackTarget : Action
    {
        public SharedGameEntity entity;
        public SharedTransform storeIn;
        public override TaskStatus OnUpdate()
        {
            var playerEntity = entity.Value;
            storeIn.Value = Contexts.sharedInstance.input.inputSelectedGameEntity.value.view.transform;
            return TaskStatus.Success;
        }
    }
}
