/*
 * Behavior Designer condition that succeeds while the companion's AI state holds a target and
 * fails when that target is null.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Cat Quest/Companion")]
    public class CompanionHasTarget : global::BehaviorDesigner.Runtime.Tasks.Conditional
    {
        public SharedGameEntity entity;
        
        public override TaskStatus OnUpdate()
        {
            var companion = entity.Value;
            
            if (companion.companionAIState.target == null)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
