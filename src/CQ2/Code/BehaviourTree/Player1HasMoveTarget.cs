/*
 * Condition that succeeds when the input context has a move target, which guards
 * GetPlayer1MoveTarget since it reads that target directly; the entity variable does not affect
 * the result.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Mobile")]
    [TaskDescription("Does the player have a move target?")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class Player1HasMoveTarget : Conditional
    {
        public SharedGameEntity entity;
        public override TaskStatus OnUpdate()
        {
            if(!Contexts.sharedInstance.input.hasInputMoveTarget)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
