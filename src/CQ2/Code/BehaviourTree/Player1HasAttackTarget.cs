/*
 * Condition that succeeds when the input context holds a selected game entity, which
 * GetPlayer1AttackTarget and RefreshAttackTarget read; the entity variable plays no part in the
 * result.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Mobile")]
    [TaskDescription("Does the player have an attack target?")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class Player1HasAttackTarget : Conditional
    {
        public SharedGameEntity entity;
        public override TaskStatus OnUpdate()
        {
            if(!Contexts.sharedInstance.input.hasInputSelectedGameEntity)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
