/*
 * Shows a pooled floating signed number at the position of each gold collectible once it is taken,
 * plays the gold-taken animation, and destroys the text when the animation ends. Initialize caches
 * the pool service and must run before Execute. An entity is skipped if the pool returns null.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class GoldTextSystem : ReactiveSystem<GameEntity>, IInitializeSystem
{
    private IGameObjectPoolService poolService;

    public GoldTextSystem(Contexts contexts) : base(contexts.game)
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
            if (instance != null)
            {
                instance.transform.position = entity.position.value;
                instance.textMesh.text = entity.collectibleAmount.value.ToString(format);
                // Forces left-to-right layout so a signed amount such as "+25" is not displayed
                // reversed.
                instance.textMesh.isRightToLeftText = false;
                instance.Play(Contexts.sharedInstance.config.gameConfig.value.goldTakenAnimation, this.OnAnimationComplete);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // The entity needs a position, an amount, the gold marker and the taken marker together,
        // so untaken or non-gold collectibles show nothing.
        return context.CreateCollector(
            GameMatcher.AllOf(
                GameMatcher.Position,
                GameMatcher.CollectibleAmount,
                GameMatcher.CollectibleGold,
                GameMatcher.CollectibleTaken
            ));
    }

    private void OnAnimationComplete(CombatTextBehaviour instance)
    {
        instance.Destroy();
    }

    /// <summary>
    /// Format sections are positive;negative;zero: 25 shows "+25", -3 shows "-3" and 0 shows "0".
    /// </summary>
    private static readonly string format = "+#;-#;0";
}
