/*
 * Handles Remove inventory commands for spells. Each command lowers the obtained spell's level by
 * its inventoryLevel. A spell that reaches 0 or below is dropped from the attained list and
 * cleared from every cat and dog slot. The changed list and slot arrays are written back once
 * after the batch.
 */
using System.Collections.Generic;
using Entitas;

/// <summary>
/// Undoes an Add command: the spell loses the command's number of levels, and at level 0 it leaves
/// the attained list and every spell slot.
/// </summary>
public sealed class RemoveSpellSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;

    public RemoveSpellSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        var spells = gameStateContext.spellsAttainedList.value;
        var equippedSpells = gameStateContext.equippedSpells;

        foreach (var e in entities)
        {
            e.isDestroyed = true;

            var spell = gameStateContext.GetObtainedSpell(e.spellData.data);
            if (spell == null)
            {
                continue;
            }

            // Example: level 3 minus 1 leaves 2 and sets prevLevel to 2. Level 1 minus 2 gives -1,
            // which also counts as used up.
            spell.level -= e.inventoryLevel.value;
            if (spell.level > 0)
            {
                spell.prevLevel = spell.level;
                continue;
            }

            spells.Remove(spell);
            // Slots are matched by reference across indices 0 to 3 for both owners, so a spell
            // equipped in several slots is cleared from all of them.
            for (int i = 0; i < 4; i++)
            {
                if (equippedSpells.catSpells[i] == spell)
                {
                    equippedSpells.catSpells[i] = null;
                }
                if (equippedSpells.dogSpells[i] == spell)
                {
                    equippedSpells.dogSpells[i] = null;
                }
            }
        }

        gameStateContext.ReplaceSpellsAttainedList(spells);
        gameStateContext.ReplaceEquippedSpells(equippedSpells.catSpells, equippedSpells.dogSpells);
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return entity.hasInventoryCommand && entity.inventoryCommand.value == InventoryCommand.Remove;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.SpellData,
            GameStateMatcher.InventoryLevel,
            GameStateMatcher.InventoryCommand));
    }
}
