/*
 * Handles Remove inventory commands for equipment. Each command is flagged destroyed and its item
 * is looked up among the obtained equipment. The item then either drops back to prevLevel or
 * leaves the equipment list, and an equip or unequip command is issued for its owner. The list is
 * written back once after the batch.
 */
using System.Collections.Generic;
using Entitas;

/// <summary>
/// Undoes an Add command: an item whose level was raised by the add goes back to its previous
/// level, otherwise it leaves the list and is unequipped.
/// </summary>
public sealed class RemoveEquipmentSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;

    public RemoveEquipmentSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        var equipmentList = gameStateContext.equipmentList.value;

        foreach (var e in entities)
        {
            // Flagged first, so a command for an item that is not owned is still marked destroyed.
            e.isDestroyed = true;

            var equipment = gameStateContext.GetObtainedEquipment(e.equipmentItemData.value);
            if (equipment == null)
            {
                continue;
            }

            var owner = gameStateContext.GetEquipmentOwner(equipment);

            // Example: prevLevel 2 and level 5 give back level 2, and the item is re-equipped at
            // that level. prevLevel is left unchanged, so a second Remove for the same item finds
            // the two equal and removes the item.
            if (equipment.prevLevel < equipment.level)
            {
                equipment.level = equipment.prevLevel;
                if (owner != Owner.None)
                {
                    gameStateContext.CreateEquipItemCommand(equipment.itemData, owner, equipment.itemData.partType);
                }
            }
            else
            {
                equipmentList.Remove(equipment);
                if (owner != Owner.None)
                {
                    gameStateContext.CreateUnequipItemCommand(owner, equipment.itemData.partType);
                }
            }
        }

        gameStateContext.ReplaceEquipmentList(equipmentList);
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return entity.hasInventoryCommand && entity.inventoryCommand.value == InventoryCommand.Remove;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.EquipmentItemData,
            GameStateMatcher.InventoryLevel,
            GameStateMatcher.InventoryCommand));
    }
}
