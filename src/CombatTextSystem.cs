/*
 * Turns each combat entity that has both a position and a damage-text marker into a pooled
 * floating damage number at that position. The text and animation depend on whether the target is
 * player controlled. Damage to a player is shown negated, in a damage-taken or shielded style.
 * Damage to anything else picks a style from the damage type, switches to the critical style for
 * neutral or strong crits, and can be tinted by element on neutral non-crits. Initialize caches
 * the pool service and config and must run before Execute.
 */
using Entitas;
using Gardaro.Localization;

public sealed class CombatTextSystem : ReactiveSystem<CombatEntity>, IInitializeSystem
{
    private IGameObjectPoolService poolService;
    private GameConfigData configData;

    public CombatTextSystem(Contexts contexts) : base(contexts.combat)
    {
    }

    public void Initialize()
    {
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
        configData = Contexts.sharedInstance.config.gameConfig.value;
    }

    protected override void Execute(System.Collections.Generic.List<CombatEntity> entities)
    {
        foreach (var entity in entities)
        {
            var instance = poolService.GetInstance<CombatTextBehaviour>(configData.prefabs.combatText);
            if (instance != null)
            {
                var targetEntity = entity.target.value;

                instance.transform.position = entity.position.value;

                CombatTextAnimation anim = null;
                if (targetEntity.isPlayerControlled)
                {
                    // Damage on a player-controlled target is negated so it reads as a loss; for
                    // example, damage 12 shows as -12.
                    int damage = -entity.damage.value;
                    instance.textMesh.text = damage.ToString();
                    if (entity.damageType.value == DamageType.Shielded)
                        anim = configData.shieldDamageTakenTextAnimation;
                    else
                        anim = configData.damageTakenTextAnimation;

                    instance.Play(anim, this.OnAnimationComplete);
                }
                else
                {
                    instance.textMesh.text = entity.damage.value.ToString();

                    switch (entity.damageType.value)
                    {
                        case DamageType.Neutral:
                            anim = configData.damageTextAnimation;
                            break;
                        case DamageType.Strong:
                            anim = configData.strongDamageTextAnimation;
                            break;
                        case DamageType.Weak:
                            // Weak damage of exactly zero is relabelled with the localized resist
                            // text instead of "0", but it still uses the weak animation.
                            if (entity.damage.value == 0)
                                instance.textMesh.Translate("Script/RESIST");

                            anim = configData.weakDamageTextAnimation;
                            break;
                        case DamageType.Shielded:
                            anim = configData.shieldedDamageTextAnimation;
                            break;
                    }

                    // A critical hit changes the animation only for neutral and strong damage;
                    // weak and shielded crits keep their own style.
                    if (entity.isCriticalHit)
                    {
                        if (entity.damageType.value == DamageType.Neutral || entity.damageType.value == DamageType.Strong)
                            anim = configData.criticalDamageTextAnimation;
                    }

                    instance.Play(anim, this.OnAnimationComplete);

                    // Elemental colouring is applied after Play, and only to neutral non-critical
                    // hits that carry an elemental type; all other hits get no colour from this
                    // system.
                    if (!entity.isCriticalHit && entity.damageType.value == DamageType.Neutral)
                    {
                        if (entity.hasElementalType)
                            instance.SetColour(UIUtils.GetTextColorGradientForElement(entity.elementalType.value));
                    }
                }
            }
        }
    }

    protected override bool Filter(CombatEntity entity)
    {
        return true;
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context)
    {
        // Entities are collected when they come to match both position and damage text. Filter
        // accepts all of them, so Execute reads target, damage and damage type without checks.
        return context.CreateCollector(
            CombatMatcher.AllOf(
                CombatMatcher.Position,
                CombatMatcher.DamageText
            ));
    }

    private void OnAnimationComplete(CombatTextBehaviour instance)
    {
        instance.Destroy();
    }
}
