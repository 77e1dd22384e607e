using BehaviorDesigner.Runtime;
using Entitas.Unity;
using UnityEngine;

/// <summary>
/// Pooled wrapper around one BehaviorTree. isInUse is the pool's ownership flag, and Destroy clears
/// it.
/// </summary>
[RequireComponent(typeof(BehaviorTree))]
public class BehaviorTreeController : MonoBehaviour {
	[SerializeField] BehaviorTree bt;

	public bool isInUse;

	public void SetGameEntity(GameEntity entity) {
		gameObject.Link(entity);

		// The BehaviorTree 'Initialization' type does not properly initialize the GameEntity so the BehaviorTree never updates
		bt.SetVariableValue(Constants.Strings.GameEntity, entity);

		// Cleanup
		gameObject.name = entity.unit.data.name;
	}

	public void Tick() {
		BehaviorManager.instance.Tick(bt);
	}

	public void Load(ExternalBehavior externalBehavior) {
		// This line performs a reload
		bt.ExternalBehavior = externalBehavior;

		// These lines force the BehaviorTree to initialize
		bt.EnableBehavior();
		bt.DisableBehavior();

		// Cleanup
		gameObject.name = externalBehavior.name;
	}

	public void EnableBehavior() {
		// Makes the tree start over when it finishes instead of stopping.
		bt.RestartWhenComplete = true;
		bt.EnableBehavior();
	}

	public void DisableBehavior() {
		bt.DisableBehavior();
	}

	/// <summary>
	/// Returns the controller to its pool. The GameObject is kept, only disabled, unlinked from its
	/// entity and renamed.
	/// </summary>
	public void Destroy() {
		DisableBehavior();

		isInUse = false;

		gameObject.Unlink();

		// Cleanup
		gameObject.name = "BehaviorTreeController";
	}
}
