/*
 * Applies equip commands from the game-state context. For each command it looks up the obtained
 * equipment and the cat or dog entity, unequips the slot's current item, and equips the new one.
 * The equipped-items component is then replaced once with its own arrays, so watchers see the
 * in-place edits.
 */
using System.Collections.Generic;
using CatQuest.Utilities;
using Entitas;

/// <summary>
/// Equips an obtained item on the owner's slot for its part type. The slot's previous item is
/// unequipped first, so equipping the same item again refreshes its stats.
/// </summary>
public sealed class EquipItemSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;
    readonly GameContext gameContext;

    public EquipItemSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
        gameContext = contexts.game;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        var equippedItems = gameStateContext.equippedItems;

        foreach (var e in entities)
        {
            // Marked before the ownership check, so a command for unobtained equipment is still
            // consumed and never retried.
            e.isDestroyed = true;

            var equipment = gameStateContext.GetObtainedEquipment(e.equipmentItemData.value);
            if (equipment == null)
            {
                continue;
            }

            var isCat = e.equipOwner.value == Owner.Cat;
            var target = gameContext.GetEntityWithPlayerCharacter(isCat ? PlayerCharacter.Cat : PlayerCharacter.Dog);
            // The part type's enum value is the slot index. For example, a part type whose value
            // is 2 selects element 2, the third slot in the owner's array.
            var slot = (isCat ? equippedItems.cat : equippedItems.dog)[(int)e.equipmentPartType.value];

            if (slot.equipment != null)
            {
                EquipmentHelper.UnEquip(target, slot);
            }

            EquipmentHelper.Equip(target, slot, equipment);
        }

        gameStateContext.ReplaceEquippedItems(equippedItems.cat, equippedItems.dog);
    }

    /// <summary>
    /// Equip commands carry no InventoryCommand.
    /// </summary>
    protected override bool Filter(GameStateEntity entity)
    {
        // Inventory commands can carry these same three components, so they are excluded here.
        return !entity.hasInventoryCommand && entity.hasEquipmentItemData && entity.hasEquipOwner && entity.hasEquipmentPartType;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.EquipmentItemData,
            GameStateMatcher.EquipOwner,
            GameStateMatcher.EquipmentPartType));
    }
}
