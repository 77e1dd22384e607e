/*
 * Applies spell-equip commands, each naming a spell, an owner and a slot. An attained spell is
 * written into that slot of the owner's array. The equipped-spells component is replaced once at
 * the end, so watchers react to the in-place writes.
 */
using System.Collections.Generic;
using Entitas;

/// <summary>
/// Puts an attained spell into the owner's spell slot, replacing whatever was there.
/// </summary>
public sealed class EquipSpellSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;

    public EquipSpellSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        var equippedSpells = gameStateContext.equippedSpells;

        foreach (var e in entities)
        {
            // The command is consumed even when the spell turns out not to be attained.
            e.isDestroyed = true;

            var spell = gameStateContext.GetObtainedSpell(e.spellData.data);
            if (spell == null)
            {
                continue;
            }

            var slots = e.equipOwner.value == Owner.Cat ? equippedSpells.catSpells : equippedSpells.dogSpells;
            // spellSlot must be a valid index into the owner's array. Nothing clears the spell
            // from other slots, so one spell can sit in two slots at once.
            slots[e.spellSlot.value] = spell;
        }

        gameStateContext.ReplaceEquippedSpells(equippedSpells.catSpells, equippedSpells.dogSpells);
    }

    /// <summary>
    /// Equip commands carry no InventoryCommand.
    /// </summary>
    protected override bool Filter(GameStateEntity entity)
    {
        return !entity.hasInventoryCommand && entity.hasSpellData && entity.hasEquipOwner && entity.hasSpellSlot;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.SpellData,
            GameStateMatcher.EquipOwner,
            GameStateMatcher.SpellSlot));
    }
}
