/*
 * Handles UnequipItem commands. For each one it picks the cat's or dog's equipped slot by part
 * type and, if that slot holds equipment, unequips it from the matching player character entity.
 * The equipped arrays are written back once after the batch.
 */
using System.Collections.Generic;
using CatQuest.Utilities;
using Entitas;

/// <summary>
/// Takes the item off the owner's slot for the command's part type; an empty slot stays empty.
/// </summary>
public sealed class UnequipItemSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;
    readonly GameContext gameContext;

    public UnequipItemSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
        gameContext = contexts.game;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        var equippedItems = gameStateContext.equippedItems;

        foreach (var e in entities)
        {
            // Marked destroyed even when the slot turns out to be empty.
            e.isDestroyed = true;

            // Any owner other than Cat, Owner.None included, is treated as the dog.
            var isCat = e.equipOwner.value == Owner.Cat;
            // The part type's enum value is used directly as the slot index.
            var slot = (isCat ? equippedItems.cat : equippedItems.dog)[(int)e.equipmentPartType.value];

            if (slot.equipment != null)
            {
                var target = gameContext.GetEntityWithPlayerCharacter(isCat ? PlayerCharacter.Cat : PlayerCharacter.Dog);
                EquipmentHelper.UnEquip(target, slot);
            }
        }

        gameStateContext.ReplaceEquippedItems(equippedItems.cat, equippedItems.dog);
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return entity.hasInventoryCommand && entity.inventoryCommand.value == InventoryCommand.UnequipItem;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.InventoryCommand,
            GameStateMatcher.EquipOwner,
            GameStateMatcher.EquipmentPartType));
    }
}
