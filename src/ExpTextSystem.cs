/*
 * Shows a pooled floating signed number at the position of each experience collectible once it is
 * taken, plays the xp-taken animation, and destroys the text when the animation completes.
 * Initialize caches the pool service and must run before Execute. A null instance from the pool
 * skips that entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ExpTextSystem : ReactiveSystem<GameEntity>, IInitializeSystem
{
    private IGameObjectPoolService poolService;

    public ExpTextSystem(Contexts contexts) : base(contexts.game)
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
                // Marks this pooled text as experience text before it plays.
                instance.isXP = true;
                instance.textMesh.text = entity.collectibleAmount.value.ToString(format);
                // Forces left-to-right layout so the sign and digits of the amount are not
                // reversed.
                instance.textMesh.isRightToLeftText = false;
                instance.Play(Contexts.sharedInstance.config.gameConfig.value.xpTakenAnimation, this.OnAnimationComplete);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // All four components must be present, so only taken collectibles that carry an experience
        // amount and a position produce text.
        return context.CreateCollector(
            GameMatcher.AllOf(
                GameMatcher.Position,
                GameMatcher.CollectibleAmount,
                GameMatcher.CollectibleExp,
                GameMatcher.CollectibleTaken
            ));
    }

    private void OnAnimationComplete(CombatTextBehaviour instance)
    {
        instance.Destroy();
    }

    /// <summary>
    /// Format sections are positive;negative;zero: 5 gives "+5", -5 gives "-5" and 0 gives "0".
    /// </summary>
    private static readonly string format = "+#;-#;0";
}
