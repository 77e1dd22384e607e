/*
 * Handles Upgrade commands for equipment. Each command is flagged destroyed, the obtained item's
 * current level is saved as prevLevel, and the level is raised. An equip command is issued if
 * someone wears the item. The equipment list is written back once after the batch, even when no
 * item was found.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Raises an owned item by the command's number of levels, keeping the old level as prevLevel. An
/// equipped item is equipped again so its stats follow the new level.
/// </summary>
public sealed class UpgradeEquipmentSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;

    public UpgradeEquipmentSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        foreach (var e in entities)
        {
            e.isDestroyed = true;

            var equipment = gameStateContext.GetObtainedEquipment(e.equipmentItemData.value);
            if (equipment == null)
            {
                continue;
            }

            equipment.prevLevel = equipment.level;
            // Capped at 999: level 998 plus 5 gives 999. After upgrades from 2 to 5 and then 5 to
            // 7, prevLevel is 5, so a Remove restores only level 5.
            equipment.level = Mathf.Min(equipment.level + e.inventoryLevel.value, 999);

            var owner = gameStateContext.GetEquipmentOwner(equipment);
            if (owner != Owner.None)
            {
                gameStateContext.CreateEquipItemCommand(equipment.itemData, owner, equipment.itemData.partType);
            }
        }

        gameStateContext.ReplaceEquipmentList(gameStateContext.equipmentList.value);
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return entity.hasInventoryCommand && entity.inventoryCommand.value == InventoryCommand.Upgrade;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.EquipmentItemData,
            GameStateMatcher.InventoryLevel,
            GameStateMatcher.InventoryCommand));
    }
}
