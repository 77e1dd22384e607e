/*
 * Companion condition: succeeds only when attacks remain and the attack delay is exactly zero.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskCategory("Cat Quest/Companion")]
	public class CompanionCanAttack : Conditional {
		public SharedGameEntity entity;

		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			// A delay of 0.001 still fails; only a value equal to 0 passes.
			return e.companionAIState.attacksLeft > 0 && e.companionAIState.attackDelayTimeRemaining == 0 
				? TaskStatus.Success 
				: TaskStatus.Failure;
		}
	}
}
