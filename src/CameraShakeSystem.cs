/*
 * Shakes the camera lightly on every combat hit entity that has a target. The preset comes from
 * the game config, so hit types cannot choose their own strength.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;

public sealed class CameraShakeSystem : ReactiveSystem<CombatEntity> 
{
    ConfigContext configContext;
    
    public CameraShakeSystem(Contexts contexts) : base(contexts.combat)
    {
        this.configContext = contexts.config;
    }
    
    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context)
    {
        // A hit counts only when it has a Target and at least one of the attack, spell or
        // dash-attack hit markers; projectile hits do not shake.
        return context.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Target).AnyOf(CombatMatcher.AttackHit, CombatMatcher.SpellHit, CombatMatcher.DashAttackHit));
    }

    protected override bool Filter(CombatEntity entity)
    {
        return true;
    }

    protected override void Execute(List<CombatEntity> entities)
    {
        foreach (var e in entities)
        {
            // The preset is read again for each entity, so three hits collected in one frame start
            // three light shakes.
            ShakePreset preset = configContext.gameConfig.value.lightCameraShake;
            ProCamera2DShake.Instance.Shake(preset);
        }
    }
}
