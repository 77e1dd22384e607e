/*
 * Serializable, reversible edits to game state. Each subclass keeps the arguments it needs; Apply
 * creates a command entity in the shared GameState context, and Revert creates the command that
 * undoes it. The change objects touch no state themselves: the effect appears only once the
 * systems that consume those commands run. ToString gives a readable summary for logs.
 */
using CatQuest.Data;
using System;

namespace CatQuest
{
    [Serializable]
    public abstract class GameStateChange
    {
        /// <summary>
        /// Revert is meant to request exactly the opposite of what Apply requested, using the same
        /// stored arguments.
        /// </summary>
        public abstract void Apply();
        public abstract void Revert();
    }

    [Serializable]
    public class GameStateAddSpellChange : GameStateChange
    {
        SpellData spellData;
        int level;

        public GameStateAddSpellChange(SpellData spellData, int level)
        {
            this.spellData = spellData;
            this.level = level;
        }

        public override void Apply()
        {
            Contexts.sharedInstance.gameState.CreateAddSpellCommand(spellData, level);
        }

        public override void Revert()
        {
            // Passes the same spell and level that Apply added, so the remove command can match
            // the earlier add.
            Contexts.sharedInstance.gameState.CreateRemoveSpellCommand(spellData, level);
        }

        public override string ToString() => "GameStateAddSpellChange Spell " + spellData.spellName + " Level " + level;
    }

    [Serializable]
    public class GameStateEquipSpellChange : GameStateChange
    {
        SpellData spellData;
        Owner owner;
        int slotIndex;

        public GameStateEquipSpellChange(SpellData spellData, Owner owner, int slotIndex)
        {
            this.spellData = spellData;
            this.owner = owner;
            this.slotIndex = slotIndex;
        }

        public override void Apply()
        {
            Contexts.sharedInstance.gameState.CreateEquipSpellCommand(spellData, owner, slotIndex);
        }

        public override void Revert()
        {
            // The unequip command is keyed only by owner and slot; the spell is not passed.
            Contexts.sharedInstance.gameState.CreateUnequipSpellCommand(owner, slotIndex);
        }

        public override string ToString() => "GameStateEquipSpellChange Spell " + spellData.spellName + " Owner " + owner + " Slot " + slotIndex;
    }

    [Serializable]
    public class GameStateAddEquipmentChange : GameStateChange
    {
        EquipmentItemData equipmentItemData;
        int level;

        public GameStateAddEquipmentChange(EquipmentItemData equipmentItemData, int level)
        {
            this.equipmentItemData = equipmentItemData;
            this.level = level;
        }

        public override void Apply()
        {
            Contexts.sharedInstance.gameState.CreateAddEquipmentCommand(equipmentItemData, level);
        }

        public override void Revert()
        {
            // Mirrors Apply with the same item data and level.
            Contexts.sharedInstance.gameState.CreateRemoveEquipmentCommand(equipmentItemData, level);
        }

        public override string ToString() => "GameStateAddEquipmentChange EquipmentItemData " + equipmentItemData.name + " Level " + level;
    }
}
