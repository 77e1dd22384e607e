/*
 * Spawns a hit effect for each combat entity that has a position and an attack, spell or
 * dash-attack hit flag. The effect depends on the hit kind and the damage type. Spell hits use
 * spell variants, or an effect per elemental type for neutral damage. Attack and dash hits use
 * critical, strong, weak or shielded variants. All effect references are read from the game config
 * once, when the system is built.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public class CreateHitVFXSystem : ReactiveSystem<CombatEntity>
{
    readonly ConfigContext configContext;
    readonly GameContext gameContext;
    readonly GameConfigData gameConfig;
    readonly VFXData criticalHitVFX;
    readonly VFXData strongHitVFX;
    readonly VFXData normalHitVFX;
    readonly VFXData weakHitVFX;
    readonly VFXData spellHitVFX;
    readonly VFXData strongSpellHitVFX;
    readonly VFXData weakSpellHitVFX;
    readonly VFXData shieldedSpellHitVFX;

    public CreateHitVFXSystem(Contexts contexts) : base(contexts.combat)
    {
        this.configContext = contexts.config;
        this.gameContext = contexts.game;
        this.gameConfig = configContext.gameConfig.value;
        criticalHitVFX = configContext.gameConfig.value.criticalHitVFXData;
        strongHitVFX = configContext.gameConfig.value.strongHitVFXData;
        normalHitVFX = configContext.gameConfig.value.hitVFXData;
        weakHitVFX = configContext.gameConfig.value.weakHitVFXData;
        spellHitVFX = configContext.gameConfig.value.spellHitVFXData;
        strongSpellHitVFX = configContext.gameConfig.value.strongSpellHitVFXData;
        weakSpellHitVFX = configContext.gameConfig.value.weakSpellHitVFXData;
        shieldedSpellHitVFX = configContext.gameConfig.value.shieldedHitVFXData;
    }

    protected override void Execute(List<CombatEntity> entities)
    {
        foreach (var e in entities)
        {
            // Fallback used when an attack hit has no damage type, or when a spell hit's damage
            // type matches none of the listed cases.
            VFXData vfx = normalHitVFX;
            if (e.isSpellHit)
            {
                switch (e.damageType.value)
                {
                    case DamageType.None:
                        // Spell hits with no damage type produce no effect; continue skips the
                        // shared CreateVFX call at the end of the loop.
                        continue;

                    case DamageType.Strong:
                        vfx = strongSpellHitVFX;
                        break;

                    case DamageType.Weak:
                        vfx = weakSpellHitVFX;
                        break;

                    case DamageType.Neutral:
                        // Neutral spell hits spawn their elemental effect inside PlayElementalVFX,
                        // then skip the shared CreateVFX call so only one effect appears.
                        PlayElementalVFX(e.elementalType.value, e.position.value);
                        continue;

                    case DamageType.Shielded:
                        vfx = shieldedSpellHitVFX;
                        break;
                }
            }
            else if (e.isAttackHit || e.isDashAttackHit)
            {
                // Without a damage type, attack and dash hits keep the normal hit effect, even
                // when critical.
                if (e.hasDamageType)
                {
                    switch (e.damageType.value)
                    {
                        case DamageType.Strong:
                            vfx = e.isCriticalHit ? criticalHitVFX : strongHitVFX;
                            break;

                        // A weak hit shows the weak effect even when it is flagged critical.
                        case DamageType.Weak:
                            vfx = weakHitVFX;
                            break;

                        case DamageType.Shielded:
                            // Shielded attack hits reuse the shielded spell effect.
                            vfx = shieldedSpellHitVFX;
                            break;

                        default:
                            // None, Neutral and any other value land here: the critical effect if
                            // flagged critical, otherwise the normal one.
                            vfx = e.isCriticalHit ? criticalHitVFX : normalHitVFX;
                            break;
                    }
                }
            }
            this.gameContext.CreateVFX(vfx, e.position.value);
        }
    }

    /// <summary>
    /// Every collected entity is processed; the trigger alone decides which entities arrive.
    /// </summary>
    protected override bool Filter(CombatEntity entity)
    {
        return true;
    }

    /// <summary>
    /// Needs a position plus at least one of the three hit flags, since every effect is placed at
    /// e.position.
    /// </summary>
    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context)
    {
        return context.CreateCollector(
            CombatMatcher.AllOf(CombatMatcher.Position).AnyOf(
                CombatMatcher.AttackHit,
                CombatMatcher.SpellHit,
                CombatMatcher.DashAttackHit));
    }

    /// <summary>
    /// Chooses the elemental hit effect from the config's vFX set. Elemental types not listed fall
    /// back to the generic spell hit effect.
    /// </summary>
    void PlayElementalVFX(ElementalType type, Vector3 position)
    {
        switch (type)
        {
            case ElementalType.Arcane:
                this.gameContext.CreateVFX(gameConfig.vFX.arcaneElementalHitVFX, position);
                break;
            case ElementalType.Fire:
                this.gameContext.CreateVFX(gameConfig.vFX.fireElementalHitVFX, position);
                break;
            case ElementalType.Ice:
                this.gameContext.CreateVFX(gameConfig.vFX.iceElementalHitVFX, position);
                break;
            case ElementalType.Lightning:
                this.gameContext.CreateVFX(gameConfig.vFX.lightningElementalHitVFX, position);
                break;
            case ElementalType.Royal:
                this.gameContext.CreateVFX(gameConfig.vFX.royalElementalHitVFX, position);
                break;
            default:
                this.gameContext.CreateVFX(spellHitVFX, position);
                break;
        }
    }
}
