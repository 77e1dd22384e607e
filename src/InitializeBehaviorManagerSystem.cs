/*
 * Builds one controller pool per configured behavior tree when the system is constructed,
 * registering each pool on a framework entity keyed by its tree. On teardown it resets every pool,
 * so controllers still in use are disabled and released.
 */
using Entitas;
using BehaviorDesigner.Runtime;
using UnityEngine;

public class InitializeBehaviorManagerSystem : IInitializeSystem, ITearDownSystem
{
	Contexts contexts;

	public InitializeBehaviorManagerSystem(Contexts contexts)
	{
		this.contexts = contexts;

		var prefab = contexts.config.gameConfig.value.behaviorTreeControllerPrefab;

		// Starting sizes are 1, 1, 8 and 64, and each pool grows on demand past these; the four
		// trees must be distinct, since the primary index holds one pool per tree.
		CreatePool(prefab, contexts.config.gameConfig.value.playerBehaviour, 1);
		CreatePool(prefab, contexts.config.gameConfig.value.companionBehaviour, 1);
		CreatePool(prefab, contexts.config.gameConfig.value.npcMoverBehaviour, 8);
		CreatePool(prefab, contexts.config.gameConfig.value.monsterBehaviour, 64);
	}

	public void Initialize() { }

	public void TearDown()
	{
		var frameworkEntities = contexts.framework.GetEntities(FrameworkMatcher.BehaviorTreeControllerPool);

		foreach (var entity in frameworkEntities)
		{
			entity.behaviorTreeControllerPool.pool.Reset();
		}
	}

	private void CreatePool(GameObject prefab, ExternalBehavior externalBehavior, int startingCapacity)
	{
		var entity = contexts.framework.CreateEntity();

		var behaviorTreeControllerPool = new BehaviorTreeControllerPool(prefab, externalBehavior, startingCapacity);

		entity.AddBehaviorTreeControllerPool(externalBehavior, behaviorTreeControllerPool);
	}
}
