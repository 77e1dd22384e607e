/*
 * Takes game-state entities carrying item data, a level and an Add command, and folds each into
 * the shared equipment list. The list is changed in place, then set back on the context once after
 * the whole batch, followed by the achievement check.
 */
using System.Collections.Generic;
using CatQuest.Utilities;
using Entitas;

/// <summary>
/// Adds equipment from Add commands: a new item joins the list, an owned one merges the levels. An
/// equipped item is equipped again so its stats follow the new level.
/// </summary>
public sealed class AddEquipmentSystem : ReactiveSystem<GameStateEntity>
{
    readonly GameStateContext gameStateContext;

    public AddEquipmentSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        var equipmentList = gameStateContext.equipmentList.value;

        foreach (var e in entities)
        {
            var data = e.equipmentItemData.value;
            EquipmentHelper.AddEquipmentToList(data, e.inventoryLevel.value, equipmentList);

            // The owner is looked up after the merge. Owner.None means no one has the item
            // equipped, so no equip command is made.
            var owner = gameStateContext.GetEquipmentOwner(gameStateContext.GetObtainedEquipment(data));
            if (owner != Owner.None)
            {
                gameStateContext.CreateEquipItemCommand(data, owner, data.partType);
            }

            // The command entity is used up whether or not a re-equip followed.
            e.isDestroyed = true;
        }

        gameStateContext.ReplaceEquipmentList(equipmentList);
        AchievementSystem.checkAchievement.Invoke(AchievementID.FashionistaTails);
    }

    protected override bool Filter(GameStateEntity entity)
    {
        // This is checked again at execute time, since a collected entity may hold another command
        // by then.
        return entity.hasInventoryCommand && entity.inventoryCommand.value == InventoryCommand.Add;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AllOf(
            GameStateMatcher.EquipmentItemData,
            GameStateMatcher.InventoryLevel,
            GameStateMatcher.InventoryCommand));
    }
}
