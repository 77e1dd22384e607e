/*
 * Reactive system that collects combat entities with spell, source and spell-data components. It
 * keeps only player spells whose source is player-controlled and not AI. Execute returns at once
 * while Razer Chroma is disabled.
 */
using System.Collections.Generic;
using Entitas;

public class PlayChromaAnimationForSpell : ReactiveSystem<CombatEntity>
{
    private AudioContext audio;

    public PlayChromaAnimationForSpell(Contexts contexts) : base(contexts.combat)
    {
        this.audio = contexts.audio;
    }

    protected override void Execute(List<CombatEntity> combatEntities)
    {
        if (!RazerChromaManager.enableRazerChroma)
        {
            return;
        }
    }

    protected override bool Filter(CombatEntity entity)
    {
        // && short-circuits, so source.value and spellData are read only after hasSource and
        // hasSpellData pass.
        return entity.isSpell && entity.hasSource && entity.source.value.isPlayerControlled && !entity.source.value.isAIPlayer && entity.hasSpellData && entity.spellData.data.isPlayerSpell;
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context)
    {
        return context.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Spell, CombatMatcher.Source,
            CombatMatcher.SpellData));
    }
}
