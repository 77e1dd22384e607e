/*
 * Keeps a reusable set of behavior tree controllers, all preloaded with one external tree and
 * parented under a container that survives scene loads. GetInstance hands out the first free
 * controller and marks it in use, or creates and keeps a new one when all are busy, so the list
 * only grows. A controller becomes free again when its Destroy clears the in-use flag.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

[System.Serializable]
public class BehaviorTreeControllerPool
{
	public BehaviorTreeControllerPool(GameObject prefab, ExternalBehavior externalBehavior, int startingCapacity)
	{
		this.prefab = prefab;
		this.externalBehavior = externalBehavior;

		container = new GameObject("BehaviorTreeControllerPool");
		GameObject.DontDestroyOnLoad(container);

		pool = new List<BehaviorTreeController>(startingCapacity);

		for (int i = 0; i < startingCapacity; i++)
		{
			var behaviorTreeController = CreateInstance();
			pool.Add(behaviorTreeController);
			// Set explicitly because the flag is a serialized public field whose value is copied
			// from the prefab.
			behaviorTreeController.isInUse = false;
		}
	}

	public BehaviorTreeController GetInstance()
	{
		foreach (BehaviorTreeController behaviorTreeController in pool)
		{
			if (!behaviorTreeController.isInUse)
			{
				behaviorTreeController.isInUse = true;
				return behaviorTreeController;
			}
		}

		// Example: with a starting capacity of 8 and all 8 in use, a ninth controller is created
		// here and the list then holds 9.
		BehaviorTreeController instance = CreateInstance();
		
		pool.Add(instance);
		
		instance.isInUse = true;

		return instance;
	}

	public void Reset()
	{
		foreach (BehaviorTreeController behaviorTreeController in pool)
		{
			if (behaviorTreeController.isInUse)
			{
				behaviorTreeController.DisableBehavior();
				behaviorTreeController.Destroy();
			}
		}
	}

	BehaviorTreeController CreateInstance()
	{
		var go = UnityEngine.Object.Instantiate<GameObject>(prefab, container.transform);

		var behaviorTreeController = go.GetComponent<BehaviorTreeController>();

		behaviorTreeController.Load(externalBehavior);

		return behaviorTreeController;
	}

	GameObject container;
	List<BehaviorTreeController> pool;
    GameObject prefab;
    ExternalBehavior externalBehavior;
}
