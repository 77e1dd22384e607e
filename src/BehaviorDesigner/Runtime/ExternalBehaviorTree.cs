/*
 * Two empty subclasses: an addable behavior tree component and a serializable external behavior
 * tree.
 */
namespace BehaviorDesigner.Runtime {
	[UnityEngine.AddComponentMenu("Behavior Designer/Behavior Tree")]
	public class BehaviorTree : Behavior { }
	
	[System.Serializable]
	public class ExternalBehaviorTree : ExternalBehavior { }
}
