/*
 * Turns game entities holding VFX data and a position into pooled VFX objects. Each instance gets
 * its Play trigger set and is moved to the entity's position. It may also be given world sorting
 * and a random Z spin before being initialized with the entity. Only entities whose VFX view is
 * still null are handled, so an effect that already has a view is not spawned again.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using CatQuest;

public sealed class CreateVFXSystem : ReactiveSystem<GameEntity>, IInitializeSystem
{
    /// <summary>
    /// Animator parameter hash, computed once and shared by all instances.
    /// </summary>
    static int playTrigger = Animator.StringToHash("Play");
    IGameObjectPoolService poolService;

    public CreateVFXSystem(Contexts contexts) : base(contexts.game)
    {
    }

    public void Initialize()
    {
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            VFX viewPrefab = poolService.GetInstance<VFX>(e.vFX.data.prefab);
            viewPrefab.animator.SetTrigger(playTrigger);
            viewPrefab.transform.position = e.position.value;
            if (e.vFX.data.sort && viewPrefab.sortingGroup != null)
            {
                viewPrefab.sortingGroup.sortingLayerID = Constants.SortingLayer.World;
                // Sorting order comes from the effect's world Y through Formula.GetSortingOrder.
                viewPrefab.sortingGroup.sortingOrder = Formula.GetSortingOrder(e.position.value.y);
            }
            if (e.vFX.data.randomizeRotationZ)
            {
                // Random.Range with int arguments excludes the upper bound, so the spin is a whole
                // number of degrees from 0 to 359.
                viewPrefab.transform.Rotate(0, 0, (float)Random.Range(0, 360));
            }
            viewPrefab.Initialize(e);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.vFX.data != null && entity.vFX.view == null;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(
            GameMatcher.AllOf(
                GameMatcher.VFX,
                GameMatcher.Position
            )
            );
    }
}
