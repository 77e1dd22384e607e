/*
 * Applies Add commands from the game-state context to the attained-spell list. Each command entity
 * is consumed and its spell is either appended or levelled up in place. The list is then replaced
 * once, and the ArcanePaws achievement check runs after every batch.
 */
using System.Collections.Generic;
using Entitas;

/// <summary>
/// Adds spells from Add commands: a new spell joins the attained list at the command's level, an
/// attained one gains that many levels (spell upgrades use this command too).
/// </summary>
public sealed class AddSpellSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;

    public AddSpellSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        var spells = gameStateContext.spellsAttainedList.value;

        foreach (var e in entities)
        {
            e.isDestroyed = true;

            var spell = gameStateContext.GetObtainedSpell(e.spellData.data);
            if (spell == null)
            {
                // A new spell starts with prevLevel equal to level, so it shows no gain on the
                // command that adds it.
                spells.Add(new SpellAttained { data = e.spellData.data, level = e.inventoryLevel.value, prevLevel = e.inventoryLevel.value });
            }
            else
            {
                // prevLevel keeps the level from before this command. For example, a level 2 spell
                // given an Add of 1 ends with prevLevel 2 and level 3.
                spell.prevLevel = spell.level;
                spell.level += e.inventoryLevel.value;
            }
        }

        // The list was edited in place, so it is replaced with the same instance. The replace
        // event is how systems watching the component learn of the edits.
        gameStateContext.ReplaceSpellsAttainedList(spells);
        AchievementSystem.checkAchievement.Invoke(AchievementID.ArcanePaws);
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return entity.hasInventoryCommand && entity.inventoryCommand.value == InventoryCommand.Add;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.SpellData,
            GameStateMatcher.InventoryLevel,
            GameStateMatcher.InventoryCommand));
    }
}
