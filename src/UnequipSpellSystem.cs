/*
 * Handles UnequipSpell commands by nulling the owner's slot at the command's spellSlot index, then
 * writes both slot arrays back once for the batch.
 */
using System.Collections.Generic;
using Entitas;

/// <summary>
/// Empties the owner's spell slot named by the command.
/// </summary>
public sealed class UnequipSpellSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;

    public UnequipSpellSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        var equippedSpells = gameStateContext.equippedSpells;

        foreach (var e in entities)
        {
            e.isDestroyed = true;

            // Owner values other than Cat fall through to the dog's slots.
            var slots = e.equipOwner.value == Owner.Cat ? equippedSpells.catSpells : equippedSpells.dogSpells;
            // Clearing a slot that is already empty sets null again, so a repeated command changes
            // nothing.
            slots[e.spellSlot.value] = null;
        }

        gameStateContext.ReplaceEquippedSpells(equippedSpells.catSpells, equippedSpells.dogSpells);
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return entity.hasInventoryCommand && entity.inventoryCommand.value == InventoryCommand.UnequipSpell;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.InventoryCommand,
            GameStateMatcher.EquipOwner,
            GameStateMatcher.SpellSlot));
    }
}
