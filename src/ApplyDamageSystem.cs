using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Applies each damage entity to its target: defence absorbs the damage first and health takes the
/// rest. The target is flagged hit, and killed when its health reaches 0. The damage entity is then
/// marked for the combat text and destroyed at cleanup.
/// </summary>
public sealed class ApplyDamageSystem : IExecuteSystem
{
    readonly GameStateContext gameStateContext;
    readonly GameConfigData gameConfig;
    readonly IGroup<CombatEntity> group;
    readonly List<CombatEntity> entities = new List<CombatEntity>();

    public ApplyDamageSystem(Contexts contexts)
    {
        gameStateContext = contexts.gameState;
        gameConfig = contexts.config.gameConfig.value;
        group = contexts.combat.GetGroup(CombatMatcher.AllOf(CombatMatcher.Target, CombatMatcher.Damage));
    }

    public void Execute()
    {
        group.GetEntities(entities);

        foreach (var e in entities)
        {
            // Each damage entity is used once, whether or not it lands.
            e.isDestroyed = true;

            var target = e.target.value;
            if (!target.hasHealth || target.isKilled || Utils.HasUnitFlag(target.unitFlags.value, UnitFlags.CannotTakeDamage))
            {
                continue;
            }

            int damage = e.damage.value;
            if (target.isPlayerControlled && gameStateContext.gameDifficulty.value == GameDifficulty.Story)
            {
                damage = Mathf.CeilToInt(damage * gameConfig.storyModeSettings.playerDamageReceivedModifier);
                e.ReplaceDamage(damage);
            }

            int defenceHit = 0;
            if (target.hasDefence)
            {
                defenceHit = Mathf.Min(target.defence.value, damage);
                if (defenceHit > 0)
                {
                    target.ReplaceDefence(target.defence.value - defenceHit);
                }

                // Any hit holds defence regen back for the configured delay (Replace adds it when absent).
                target.ReplaceDefenceRegen(gameConfig.defenceRegenDelayOnDamage);
            }

            int healthHit = Mathf.Min(target.health.value, damage - defenceHit);
            if (healthHit > 0)
            {
                target.ReplaceHealth(target.health.value - healthHit);
            }

            // Listeners split the bar animation by these parts, so a hit of 0 sends nothing.
            if (defenceHit + healthHit > 0)
            {
                target.ReplaceDamageTaken(defenceHit, healthHit);
            }

            target.isHit = true;

            if (target.health.value <= 0)
            {
                target.isKilled = true;
            }

            e.isDamageText = true;
        }
    }
}
