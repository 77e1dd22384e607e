/*
 * Gives each projectile entity that has launch parameters but no view controller a pooled
 * ProjectileViewController, initialized at the entity's position. Adding the controller component
 * drops the entity from the group, so each projectile is handled once. The pool service is read in
 * Initialize, which must run before Execute.
 */
using System.Collections.Generic;
using Entitas;
using Gardaro.Framework;

public class CreateProjectileViewControllerSystem : Entitas.IInitializeSystem, Entitas.ISystem, Entitas.IExecuteSystem
{
    FrameworkContext            frameworkContext;
    IGameObjectPoolService      poolService;
    IGroup<GameEntity>          group;
    List<GameEntity>            entities    = new List<GameEntity>();

    public CreateProjectileViewControllerSystem(Contexts contexts)
    {
        frameworkContext    = contexts.framework;
        group               = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Projectile, GameMatcher.ProjectileLaunchParams).
                               NoneOf(GameMatcher.ProjectileViewController));
    }

    public void Initialize()
    {
        poolService         = frameworkContext.gameObjectPoolService.value;
    }

    public void Execute()
    {
        // Copied into a buffer because adding the controller removes entities from the group while
        // the loop runs.
        group.GetEntities(entities);

        foreach (GameEntity e in entities)
        {
            // Create a new projectile gameObject from the ProjectilePool
            var viewController = poolService.GetInstance<ProjectileViewController>();
            viewController.Initialize(e, e.position.value);
            e.AddProjectileViewController(viewController);
        }
    }
}
