/*
 * Shows a pooled floating signed number with the mana animation at the position of any game entity
 * that gains both a position and a mana amount. The text is destroyed once the animation
 * completes. Initialize caches the pool service and must run before Execute.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ManaTextSystem : ReactiveSystem<GameEntity>, IInitializeSystem
{
    private IGameObjectPoolService poolService;

    public ManaTextSystem(Contexts contexts) : base(contexts.game)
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
            // When the pool returns null, that mana change is shown without text.
            if (instance != null)
            {
                instance.transform.position = entity.position.value;
                instance.textMesh.text = entity.manaAmount.value.ToString(format);
                instance.Play(Contexts.sharedInstance.config.gameConfig.value.manaTextAnimation, this.OnAnimationComplete);
            }
        }
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // Collected when an entity comes to match position plus mana amount; Filter accepts every
        // collected entity, so both are read in Execute without checks.
        return context.CreateCollector(
            GameMatcher.AllOf(
                GameMatcher.Position,
                GameMatcher.ManaAmount
            ));
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    private void OnAnimationComplete(CombatTextBehaviour instance)
    {
        instance.Destroy();
    }

    /// <summary>
    /// Format sections are positive;negative;zero: 10 shows "+10", -10 shows "-10" and 0 shows "0".
    /// </summary>
    private static readonly string format = "+#;-#;0";
}
