/*
 * Extension methods on the game-state context that callers use instead of handling entities
 * directly. Most Create helpers build a new entity holding data components plus an inventory or
 * pause command, and reactive systems collect it by component, as ProcessPauseCommandSystem does
 * for pause commands. The key helpers instead flip the obtained marker on a key entity made at
 * initialization. The query helpers read the unique equipped and obtained lists and hardcode three
 * equipment slots and four spell slots per character. Save, load and new-game-plus calls forward
 * to SavedGameHelper.
 */
using System;
using UnityEngine;
using CatQuest;
using CatQuest.Data;
using CatQuest.Restore;
using CQ2;
using Entitas;

public static class GameStateContextExtensions
{
  /// <summary>
  /// ResetGameState uses this with Reset. ResetGameStateSystem collects that entity, acts on it and
  /// marks it destroyed.
  /// </summary>
  public static GameStateEntity CreateGameStateCommand (this GameStateContext context, GameStateCommand command)
  {
    var entity = context.CreateEntity ();
    entity.AddGameStateCommand (command);
    return entity;
  }

  /// <summary>
  /// Add, upgrade and remove commands share one shape: the item or spell data, a level, and the
  /// inventory command that says which operation to perform.
  /// </summary>
  public static GameStateEntity CreateAddEquipmentCommand (this GameStateContext context, EquipmentItemData data,
                                                           int level)
  {
    var e = context.CreateEntity ();
    e.AddEquipmentItemData (data);
    e.AddInventoryLevel (level);
    e.AddInventoryCommand (InventoryCommand.Add);

    return e;
  }

  public static GameStateEntity CreateUpgradeEquipmentCommand (this GameStateContext context, EquipmentItemData data,
                                                           int level)
  {
    var e = context.CreateEntity ();
    e.AddEquipmentItemData (data);
    e.AddInventoryLevel (level);
    e.AddInventoryCommand (InventoryCommand.Upgrade);

    return e;
  }

  public static GameStateEntity CreateAddSpellCommand (this GameStateContext context, SpellData data, int level)
  {
    var e = context.CreateEntity ();
    e.AddSpellData (data);
    e.AddInventoryLevel (level);
    e.AddInventoryCommand (InventoryCommand.Add);

    return e;
  }

  public static GameStateEntity CreateRemoveEquipmentCommand (this GameStateContext context, EquipmentItemData data,
                                                              int level)
  {
    var e = context.CreateEntity ();
    e.AddEquipmentItemData (data);
    e.AddInventoryLevel (level);
    e.AddInventoryCommand (InventoryCommand.Remove);

    return e;
  }

  public static GameStateEntity CreateRemoveSpellCommand (this GameStateContext context, SpellData data, int level)
  {
    var e = context.CreateEntity ();
    e.AddSpellData (data);
    e.AddInventoryLevel (level);
    e.AddInventoryCommand (InventoryCommand.Remove);

    return e;
  }

  /// <summary>
  /// Unlike the unequip variant, this adds no InventoryCommand; the entity carries only the item,
  /// the owner and the part type.
  /// </summary>
  public static GameStateEntity CreateEquipItemCommand (this GameStateContext context, EquipmentItemData data,
                                Owner owner, EquipmentPartType partType)
  {
    var e = context.CreateEntity ();
    e.AddEquipmentItemData (data);
    e.AddEquipOwner (owner);
    e.AddEquipmentPartType (partType);

    return e;
  }

  /// <summary>
  /// Only the owner and part type are stored, so the slot is addressed rather than the item in it.
  /// </summary>
  public static GameStateEntity CreateUnequipItemCommand (this GameStateContext context,
                                Owner owner, EquipmentPartType partType)
  {
    var e = context.CreateEntity ();
    e.AddInventoryCommand (InventoryCommand.UnequipItem);
    e.AddEquipOwner (owner);
    e.AddEquipmentPartType (partType);

    return e;
  }

  /// <summary>
  /// slotIndex addresses the four-entry spell arrays created by InitializeGameStateSystem, so valid
  /// values are 0 to 3.
  /// </summary>
  public static GameStateEntity CreateEquipSpellCommand (this GameStateContext context, SpellData data,
                                Owner owner, int slotIndex)
  {
    var e = context.CreateEntity ();
    e.AddSpellData (data);
    e.AddEquipOwner (owner);
    e.AddSpellSlot (slotIndex);

    return e;
  }

  public static GameStateEntity CreateUnequipSpellCommand (this GameStateContext context,
                                Owner owner, int slotIndex)
  {
    var e = context.CreateEntity ();
    e.AddInventoryCommand (InventoryCommand.UnequipSpell);
    e.AddEquipOwner (owner);
    e.AddSpellSlot (slotIndex);

    return e;
  }

  /// <summary>
  /// The pause helpers return nothing. ProcessPauseCommandSystem ORs the flags into the pause state
  /// and destroys the entity.
  /// </summary>
  public static void CreatePauseCommand (this GameStateContext context, PauseFlags flags)
  {
    var e = context.CreateEntity ();
    e.AddPauseCommand (PauseCommand.Pause, flags);
  }

  /// <summary>
  /// Unpause carries PauseFlags.None because ProcessPauseCommandSystem clears every pause flag at
  /// once, whichever pauses set them.
  /// </summary>
  public static void CreateUnpauseCommand (this GameStateContext context)
  {
    var e = context.CreateEntity ();
    e.AddPauseCommand (PauseCommand.Unpause, PauseFlags.None);
  }

  /// <summary>
  /// No command entity is made. The key's entity, created per database entry by
  /// InitializeGameStateSystem, is found through the KeyID index and marked, so a KeyID that was
  /// never registered has no entity to mark.
  /// </summary>
  public static void CreateAddKeyCommand (this GameStateContext context, KeyID keyID)
  {
    context.GetEntityWithKeyID (keyID).isObtained = true;
  }

  public static void CreateRemoveKeyCommand (this GameStateContext context, KeyID keyID)
  {
    context.GetEntityWithKeyID (keyID).isObtained = false;  
  }

  /// <summary>
  /// Uses the same index lookup, so it depends on the same per-key entities.
  /// </summary>
  public static bool PlayerHasKey (this GameStateContext context, KeyID keyID)
  {
    return context.GetEntityWithKeyID (keyID).isObtained;
  }

  /// <summary>
  /// Returns false when no game mode is set yet; InitializeGameStateSystem sets SinglePlayer if
  /// none exists.
  /// </summary>
  public static bool IsTwoPlayerMode (this GameStateContext context)
  {
    return context.hasGameMode && context.gameMode.value == GameMode.TwoPlayer;
  }

  /// <summary>
  /// Fills the caller's array instead of allocating one, so the array needs at least three entries.
  /// An empty slot gives null, and any character other than Cat reads the dog's slots.
  /// </summary>
  public static void GetEquipmentOnPlayerCharacter (this GameStateContext context, PlayerCharacter playerCharacter, Equipment[] equipment)
  {
    var equippedItems = playerCharacter == PlayerCharacter.Cat ? context.equippedItems.cat : context.equippedItems.dog;
    for (int i = 0; i < 3; i++)
    {
      equipment[i] = equippedItems[i] != null ? equippedItems[i].equipment : null;
    }
  }

  /// <summary>
  /// Same contract for spells, with four entries; empty spell slots stay null.
  /// </summary>
  public static void GetSpellsOnPlayerCharacter (this GameStateContext context, PlayerCharacter playerCharacter, SpellAttained[] spells)
  {
    var equippedSpells = playerCharacter == PlayerCharacter.Cat ? context.equippedSpells.catSpells : context.equippedSpells.dogSpells;
    for (int i = 0; i < 4; i++)
    {
      spells[i] = equippedSpells[i] != null ? equippedSpells[i] : null;
    }
  }

  /// <summary>
  /// Linear search by data over the obtained list. Returns the first match, or null if the item was
  /// never obtained.
  /// </summary>
  public static Equipment GetObtainedEquipment (this GameStateContext context, EquipmentItemData data)
  {
    foreach (var equipmentObtained in context.equipmentList.value)
    {
      if (equipmentObtained.itemData == data)
        return equipmentObtained;
    }
    return null;
  }

  public static SpellAttained GetObtainedSpell (this GameStateContext context, SpellData data)
  {
    foreach (var spellObtained in context.spellsAttainedList.value)
    {
      if (spellObtained.data == data)
        return spellObtained;
    }
    return null;
  }

  /// <summary>
  /// Compares the equipment by reference; the cat is searched first, so an item found on both
  /// returns Cat. Null slots are skipped, as in the spell lookup.
  /// </summary>
  public static Owner GetEquipmentOwner (this GameStateContext context, Equipment equipment)
  {
    for (int i = 0; i < 3; i++)
    {
      if (context.equippedItems.cat[i] != null && context.equippedItems.cat[i].equipment == equipment)
        return Owner.Cat;
    }
    for (int i = 0; i < 3; i++)
    {
      if (context.equippedItems.dog[i] != null && context.equippedItems.dog[i].equipment == equipment)
        return Owner.Dog;
    }
    return Owner.None;
  }

  /// <summary>
  /// Unlike GetEquipmentOwner, spells match by their SpellData, so a different SpellAttained with
  /// the same data still counts as equipped.
  /// </summary>
  public static Owner GetSpellOwner (this GameStateContext context, SpellAttained spellAttained)
  {
    for (int i = 0; i < 4; i++)
    {
      if (context.equippedSpells.catSpells[i] != null && context.equippedSpells.catSpells[i].data == spellAttained.data)
        return Owner.Cat;
    }
    for (int i = 0; i < 4; i++)
    {
      if (context.equippedSpells.dogSpells[i] != null && context.equippedSpells.dogSpells[i].data == spellAttained.data)
        return Owner.Dog;
    }
    return Owner.None;
  }

  /// <summary>
  /// Returns the slot from 0 to 3 that holds the spell's data for the given character, or -1 if it
  /// is not equipped there. Any character other than Cat searches the dog's slots.
  /// </summary>
  public static int GetSpellEquippedSlotIndex (this GameStateContext context, SpellAttained spellAttained, PlayerCharacter character)
  {
    if (character == PlayerCharacter.Cat)
    {
      for (int i = 0; i < 4; i++)
      {
        if (context.equippedSpells.catSpells[i] != null && context.equippedSpells.catSpells[i].data == spellAttained.data)
          return i;
      }
    }
    else
    {
      for (int i = 0; i < 4; i++)
      {
        if (context.equippedSpells.dogSpells[i] != null && context.equippedSpells.dogSpells[i].data == spellAttained.data)
          return i;
      }
    }

    return -1;
  }

  public static bool HasSpell (this GameStateContext context, SpellData spellData)
  {
    return context.GetObtainedSpell (spellData) != null;
  }

  public static bool HasEquipment (this GameStateContext context, EquipmentItemData itemData)
  {
    return context.GetObtainedEquipment (itemData) != null;
  }

  /// <summary>
  /// SaveAll is SaveGame with quest progress included; a plain SaveGame leaves quest progress out
  /// by default.
  /// </summary>
  public static void SaveAll (this GameStateContext context, System.Action<Exception> onError = null)
  {
    context.SaveGame (true, onError);
  }

  public static void SaveGame (this GameStateContext context, bool saveQuestProgress = false, System.Action<Exception> onError = null)
  {
    Debug.LogFormat ("GameStateContext::SaveGame saveQuestProgress {0}", saveQuestProgress);
    SavedGameHelper.SaveGame (context, saveQuestProgress, onError);
  }

  public static void SavePlayerProgress (this GameStateContext context)
  {
    SavedGameHelper.SavePlayerProgressOnly (context);
  }

  public static void LoadGame (this GameStateContext context)
  {
    Debug.Log ("LoadGame");

    SavedGameHelper.LoadGame (context);
  }

  /// <summary>
  /// The reset is deferred: this only creates the command entity, and the reload happens the next
  /// time ResetGameStateSystem executes.
  /// </summary>
  public static void ResetGameState (this GameStateContext context)
  {
    context.CreateGameStateCommand (GameStateCommand.Reset);
  }

  /// <summary>
  /// Reads the unique pause component, which InitializeGameStateSystem creates with no flags set.
  /// </summary>
  public static bool HasPauseFlag (this GameStateContext context, PauseFlags flags)
  {
    return context.pause.flags.HasPauseFlag (flags);
  }

  public static bool HasGameStateFlag (this GameStateContext context, GameStateFlags flags)
  {
    return context.gameStateFlags.value.HasGameStateFlag (flags);
  }

  public static void EquipItems (this GameStateContext context)
  {
    SavedGameHelper.EquipItems (context);
  }

  public static void ClearProgressForNewGamePlus (this GameStateContext context)
  {
    SavedGameHelper.ClearProgressForNewGamePlus (context);
  }

  public static bool NGPlusCheckAndAddInfinityDungeon (this GameStateContext context, KeyID lionKey)
  {
    return SavedGameHelper.NGPlusCheckAndAddInfinityDungeon (context, lionKey);
  }
}
