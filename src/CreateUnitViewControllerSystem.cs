/*
 * When a unit entity gains a SpawnCommand and has no view controller yet, takes a pooled
 * UnitViewController from the configured prefab, stores it on the entity, initializes it with the
 * entity, and registers its GameObject and transform as the entity's view. Player units also
 * become the camera follow target and are activated at once. Monsters receive a fresh AI state.
 * Players, monsters and NPCs are flagged Spawned.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CreateUnitViewControllerSystem : ReactiveSystem<GameEntity>
{
    private readonly FrameworkContext frameworkContext;
    private readonly ConfigContext configContext;
	
	public CreateUnitViewControllerSystem(Contexts contexts) : base(contexts.game)
	{
		frameworkContext = contexts.framework;
		configContext = contexts.config;
	}
	
	protected override void Execute (List<GameEntity> entities)
	{
		foreach(var e in entities)
		{
			var unitView = frameworkContext.gameObjectPoolService.value.GetInstance<UnitViewController>(configContext.gameConfig.value.prefabs.unitViewController);

            e.AddUnitViewController(unitView);
            unitView.Initialize(e);
			e.AddView(unitView.gameObject, unitView.transform);
			
			if(e.isPlayerControlled)
			{
				e.AddCameraFollowTarget(unitView.transform);
                unitView.Activate(0);

                e.isSpawned = true;
			}

            if(e.isMonster)
            {
                // needs to be visible when created so that it can follow its AI
                e.isSpawned = true;
                // Gives eight cast timers and four projectile timers, no target, and zero for the
                // roll timer and both threat counts.
                e.AddAIState(null, new float[8], new float[4], 0, 0, 0);
            }

            if(e.isNPC)
            {
                e.isSpawned = true;
            }
		}
	}
	
	protected override bool Filter(GameEntity entity)
	{
        // Filter skips units that already have a view, so a repeated SpawnCommand does not pull a
        // second pooled view.
        return entity.hasUnit && !entity.hasUnitViewController;
	}
	
	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Unit, GameMatcher.SpawnCommand));
	}
}
