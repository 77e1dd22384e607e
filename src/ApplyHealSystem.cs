using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Applies each heal entity to its target, raising health up to its maximum, and shows the heal
/// with a text, an effect and a flash. Killed targets are not healed.
/// </summary>
public sealed class ApplyHealSystem : IExecuteSystem
{
    readonly GameContext gameContext;
    readonly GameConfigData gameConfig;
    readonly IGroup<CombatEntity> group;
    readonly List<CombatEntity> entities = new List<CombatEntity>();

    public ApplyHealSystem(Contexts contexts)
    {
        gameContext = contexts.game;
        gameConfig = contexts.config.gameConfig.value;
        group = contexts.combat.GetGroup(CombatMatcher.AllOf(CombatMatcher.Target, CombatMatcher.Heal));
    }

    public void Execute()
    {
        group.GetEntities(entities);

        foreach (var e in entities)
        {
            // Each heal entity is used once.
            e.isDestroyed = true;

            var target = e.target.value;
            if (!target.hasHealth || target.isKilled)
            {
                continue;
            }

            int health = Mathf.Min(target.health.value.AddEnsureMaxValue(e.heal.value), Utils.GetMaxHealth(target));
            target.ReplaceHealth(health);

            // The heal text entity is read by HealTextSystem this frame and destroyed at cleanup.
            var text = gameContext.CreateEntity();
            text.AddPosition(target.position.value);
            text.AddHealAmount(e.heal.value);
            text.isDestroyed = true;

            gameContext.CreateVFX(gameConfig.healVFXData, target.position.value);

            if (target.hasUnitViewController)
            {
                target.unitViewController.value.model.tinter.Flash(gameConfig.colors.normalHealFlash.color, 0.15f);
            }
        }
    }
}
