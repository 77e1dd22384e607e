/*
 * Shows a pooled floating text reading "100%" at an entity's position whenever that entity's
 * catnap command is removed, and destroys the text when its animation ends. Initialize caches the
 * pool service and must run before Execute. The prefab and animation are read from the shared
 * config for each entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CatNapTextSystem : ReactiveSystem<GameEntity>, IInitializeSystem
{
    private IGameObjectPoolService poolService;

    public CatNapTextSystem(Contexts contexts) : base(contexts.game)
    {
    }

    public void Initialize()
    {
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var instance = poolService.GetInstance<CombatTextBehaviour>(Contexts.sharedInstance.config.gameConfig.value.prefabs.combatText);
            // GetInstance can return null, and then that entity gets no text.
            if (instance != null)
            {
                instance.transform.position = entity.position.value;
                instance.textMesh.text = text;
                instance.Play(Contexts.sharedInstance.config.gameConfig.value.catnapTextAnimation, this.OnAnimationComplete);
            }
        }
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // The trigger fires on removal, so the text appears when the catnap ends. Filter accepts
        // every collected entity, so each one must still have a position when Execute reads it.
        return context.CreateCollector(GameMatcher.CatnapCommand.Removed());
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    private void OnAnimationComplete(CombatTextBehaviour instance)
    {
        instance.Destroy();
    }

    static readonly string text = "100%";
}
