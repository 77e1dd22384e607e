using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;

/// <summary>
/// Handles the gold and experience orbs. Only the human-controlled character has its collector box
/// on. A dropped amount is spawned as a pooled orb that scatters before it can be collected; a
/// taken amount is added to the game state and its orb goes back to the pool.
/// </summary>
public sealed class PlayerCollectorSystem : ReactiveSystem<GameEntity>
{
    readonly GameStateContext gameStateContext;
    readonly FrameworkContext frameworkContext;
    readonly GameConfigData gameConfig;

    public PlayerCollectorSystem(Contexts contexts) : base(contexts.game)
    {
        gameStateContext = contexts.gameState;
        frameworkContext = contexts.framework;
        gameConfig = contexts.config.gameConfig.value;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (e.hasPlayerId)
            {
                if (e.hasUnitViewController)
                {
                    e.unitViewController.value.SetCollectorboxEnabled(!e.isAIPlayer);
                }
                continue;
            }

            if (e.isCollectibleTaken)
            {
                Collect(e);
            }
            else if (e.hasCollectibleAmount)
            {
                Spawn(e);
            }

            if (e.hasCollectibleObject)
            {
                e.collectibleObject.value.Destroy();
            }

            e.isDestroyed = true;
        }
    }

    /// <summary>
    /// Like PlayerColliderSystem, a swap (AIPlayer removed from the new human character) moves the
    /// collector box over.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.hasPlayerId || entity.hasCollectibleAmount || entity.hasCollectibleObject;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector<GameEntity>(
            GameMatcher.PlayerId.Added(),
            GameMatcher.AIPlayer.AddedOrRemoved(),
            GameMatcher.CollectibleAmount.Added(),
            GameMatcher.CollectibleObject.Added()
        );
    }

    void Collect(GameEntity e)
    {
        if (e.isCollectibleGold)
        {
            gameStateContext.ReplaceGold(gameStateContext.gold.value.AddEnsureMaxValue(e.collectibleAmount.value));
        }

        if (e.isCollectibleExp)
        {
            gameStateContext.ReplaceExperience(gameStateContext.experience.value.AddEnsureMaxValue(e.collectibleAmount.value));
        }
    }

    void Spawn(GameEntity e)
    {
        GameObject prefab = e.isCollectibleGold ? gameConfig.prefabs.gold : e.isCollectibleExp ? gameConfig.prefabs.exp : null;
        if (prefab == null)
        {
            return;
        }

        var collectible = frameworkContext.gameObjectPoolService.value.GetInstance<Collectible>(prefab);
        Vector3 position = e.position.value;
        collectible.transform.position = position;
        collectible.amount = e.collectibleAmount.value;
        collectible.UpdateSkin(position);
        collectible.UpdateSorting();

        if (e.isCollectibleSpawnWithAnimation)
        {
            // The orb scatters around the drop point and can be picked up once it lands.
            Vector3 landing = position + (Vector3)(Random.insideUnitCircle * 1.5f);
            collectible.transform.DOMove(landing, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                collectible.UpdateSorting();
                collectible.EndOfMovementCallBack();
            });
        }
        else
        {
            collectible.EndOfMovementCallBack();
        }
    }
}
