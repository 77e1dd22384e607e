/*
 * Moves player progress between the live Entitas game-state and quest contexts and a SavedGame
 * object, and keeps a cache of six local save slots. FetchLocalSavedGames fills that cache from
 * disk. SaveGame copies context state into the SavedGame held in context.savedGame.value,
 * reverting GameStateUndo changes while it copies and reapplying them afterwards. LoadGame first
 * migrates the save through PatchSavedGame, then pushes its values back into the contexts and
 * creates equip commands for items and spells. New Game Plus support snapshots level, exp, gold,
 * equipment and spells into newGamePlusInfo as fresh copies and later restores copies of that
 * snapshot, while a serialization surrogate writes and reads four Metadata fields by name.
 */
using CatQuest.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using Entitas;

static public class SavedGameHelper
{
    /// <summary>
    /// Slot cache that runs parallel to savedGamePaths: index i holds the loaded save for path i,
    /// or null when that slot has no file. It is preallocated with six entries so
    /// FetchLocalSavedGames can assign by index without growing the list.
    /// </summary>
    public static List<SavedGame> localSavedGames = new List<SavedGame>() {
        null,
        null,
        null,
        null,
        null,
        null,
    };
    /// <summary>
    /// One path per slot. Its Length drives the fetch loops, so it must never have more entries
    /// than localSavedGames.
    /// </summary>
    public static string[] savedGamePaths = {
        Constants.Paths.SavedGame1,
        Constants.Paths.SavedGame2,
        Constants.Paths.SavedGame3,
        Constants.Paths.SavedGame4,
        Constants.Paths.SavedGame5,
        Constants.Paths.SavedGame6,
    };

    /// <summary>
    /// Rebuilds the whole cache from disk. A slot with no file at its path becomes null. Each
    /// loaded save has PatchPlayerMaxLevel applied before it is cached; the full PatchSavedGame
    /// migration only runs later, in LoadGame.
    /// </summary>
    static public void FetchLocalSavedGames()
    {
        for (int i = 0; i < savedGamePaths.Length; ++i)
        {
            // Nulls every slot first. If a Load throws partway through, the slots not yet reached
            // are left null rather than still holding saves from an earlier fetch.
            localSavedGames[i] = null;
        }

        for (int i = 0; i < savedGamePaths.Length; ++i)
        {
            string savedGamePath = savedGamePaths[i];
            if (SavedGame.HasSavedGame(savedGamePath))
            {
                SavedGame savedGame = SavedGame.Load(savedGamePath);
                Patcher.PatchPlayerMaxLevel(savedGame);
                localSavedGames[i] = savedGame;
            }
            else
            {
                localSavedGames[i] = null;
            }
        }
    }

    static public void DeleteSavedGame(SavedGame savedGame)
    {
        // The slot is found by reference before the delete. A save that is not in the cache is
        // still deleted; IndexOf then returns -1 and the cache is left untouched.
        var index = localSavedGames.IndexOf(savedGame);
        savedGame.Delete(null);
        if (index != -1)
        {
            localSavedGames[index] = null;
        }

    }

    /// <summary>
    /// Full save. When saveQuestProgress is false, the stored quest fields and gameStateChanges
    /// keep the values from the last full save or load. Write errors are passed to onError.
    /// </summary>
    static public void SaveGame(GameStateContext context, bool saveQuestProgress, Action<Exception> onError)
    {
        SavedGame savedGame = context.savedGame.value;

        UpdateMetadata(savedGame);

        // Must revert before saving so that their values aren't persisted
        GameStateUndo.RevertAll();

        SavePlayerProgress(context, savedGame);

        if (saveQuestProgress)
        {
            SaveQuestProgress(context, savedGame);

            // The stored change list is replaced with a snapshot of GameStateUndo.Changes, and it
            // is only refreshed together with quest progress.
            savedGame.gameStateChanges.Clear();
            savedGame.gameStateChanges.AddRange(GameStateUndo.Changes);
        }

        SaveEquipment(context, savedGame);
        SaveKeys(context, savedGame);
        SaveChests(context, savedGame);
        SavePortalsUsed(context, savedGame);
        SaveSpells(context, savedGame);
        SaveRoyalArts(context, savedGame);

        // Restores the changes reverted above so the running game continues with them in effect.
        // It has to come after every Save* copy, so that those copies read the reverted values.
        GameStateUndo.ApplyAll();

        savedGame.Save(onError);
    }

    /// <summary>
    /// Lighter save that updates only the metadata and the player-progress fields. Everything else
    /// in the object stays as it was last stored. No undo revert is done here, and write errors are
    /// not reported because the callback is null.
    /// </summary>
    static public void SavePlayerProgressOnly(GameStateContext context)
    {
        Debug.Log("SavePlayerProgressOnly");

        SavedGame savedGame = context.savedGame.value;

        UpdateMetadata(savedGame);
        SavePlayerProgress(context, savedGame);
        savedGame.Save(null);
    }

    /// <summary>
    /// Copies only spells and writes the save. Metadata such as playTime and modificationDate is
    /// not updated.
    /// </summary>
    static public void SaveSpellsOnly(GameStateContext context)
    {
        SavedGame savedGame = context.savedGame.value;
        SaveSpells(context, savedGame);
        savedGame.Save(null);
    }

    static void SaveRoyalArts(GameStateContext context, SavedGame savedGame)
    {
        // Reads the flags from Contexts.sharedInstance.gameState, not from the context parameter.
        savedGame.royalArtsFlags = Contexts.sharedInstance.gameState.royalArtsFlags.value;
    }

    /// <summary>
    /// The equipped lists are rebuilt with exactly four entries per character, nulls included, so
    /// index i maps back to spell slot i in EquipSpells. The live equippedSpells arrays must hold
    /// at least four entries.
    /// </summary>
    static void SaveSpells(GameStateContext context, SavedGame savedGame)
    {
        savedGame.spellsAttained.Clear();
        savedGame.spellsAttained.AddRange(context.spellsAttainedList.value);
        savedGame.catSpells.Clear();
        savedGame.dogSpells.Clear();
        for (int i = 0; i < 4; ++i)
        {
            savedGame.catSpells.Add(context.equippedSpells.catSpells[i]);
            savedGame.dogSpells.Add(context.equippedSpells.dogSpells[i]);
        }
    }

    static void SavePortalsUsed(GameStateContext context, SavedGame savedGame)
    {
        savedGame.portalsUsed.Clear();
        // A portal is stored only when it carries the Obtained flag. SaveKeys and SaveChests
        // follow the same pattern.
        foreach (var entity in context.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.PortalID, GameStateMatcher.Obtained)))
        {
            savedGame.portalsUsed.Add(entity.portalID.value);
        }
    }

    /// <summary>
    /// Three equipment slots per character are stored in order. EquipItems later casts the index to
    /// EquipmentPartType, so the order matters.
    /// </summary>
    static void SaveEquipment(GameStateContext context, SavedGame savedGame)
    {
        savedGame.equipmentObtained.Clear();
        savedGame.equipmentObtained.AddRange(context.equipmentList.value);
        savedGame.catEquipment.Clear();
        savedGame.dogEquipment.Clear();
        for (int i = 0; i < 3; i++)
        {
            savedGame.catEquipment.Add(context.equippedItems.cat[i].equipment);
            savedGame.dogEquipment.Add(context.equippedItems.dog[i].equipment);
        }
    }

    /// <summary>
    /// Copies the scalar progress. isFinalQuestCompleted is read from the quest context rather than
    /// from the game-state context.
    /// </summary>
    static void SavePlayerProgress(GameStateContext context, SavedGame savedGame)
    {
        savedGame.level = context.level.value;
        savedGame.exp = context.experience.value;
        savedGame.gold = context.gold.value;
        savedGame.p1position = context.checkpoint.p1position;
        savedGame.p2position = context.checkpoint.p2position;
        savedGame.isSaveStone = context.checkpoint.isSaveStone;
        savedGame.dungeonsCleared = context.dungeonsCleared.value;
        savedGame.isFinalQuestCompleted = Contexts.sharedInstance.quest.isFinalQuestCompleted;
        savedGame.isNewGamePlus = context.isNewGamePlus;
        savedGame.newGamePlusLevel = context.newGamePlusLevel.value;
        savedGame.isMewGame = context.isMewGame;
        savedGame.mewGameFlags = context.mewGameFlags.value;
        savedGame.mewGameInfo = context.mewGameInfo.info;
        savedGame.gameDifficulty = context.gameDifficulty.value; 

        if (savedGame.isFinalQuestCompleted)
        {
            // Max keeps the record from going down. For example, with a stored highest of 2 and a
            // current NG+ level of 1, it stays 2; with a current level of 3, it becomes 3.
            savedGame.highestNewGamePlusLevelCompleted = Mathf.Max(savedGame.highestNewGamePlusLevelCompleted, savedGame.newGamePlusLevel);
        }
    }

    /// <summary>
    /// Walks every quest entity. Started quests are stored with their state and history, and
    /// completed quests are stored by ID. A quest that is both started and completed appears in
    /// both lists.
    /// </summary>
    static void SaveQuestProgress(GameStateContext context, SavedGame savedGame)
    {
        savedGame.currentQuest = context.currentQuest.questID;
        savedGame.nextQuest = context.nextQuest.questID;
        savedGame.questsInProgress.Clear();
        savedGame.questsCompleted.Clear();
        foreach (var entity in Contexts.sharedInstance.quest.GetEntities(QuestMatcher.QuestID))
        {
            if (entity.isQuestStarted)
            {
                var quest = new SavedGame.Quest()
                {
                    id = entity.questID.value,
                    state = entity.questState.current,
                    history = entity.questState.history.ToArray(),
                };
                savedGame.questsInProgress.Add(quest);
            }
            if (entity.isQuestCompleted)
            {
                savedGame.questsCompleted.Add(entity.questID.value);
            }
        }
    }

    static void SaveKeys(GameStateContext context, SavedGame savedGame)
    {
        savedGame.keysObtained.Clear();
        foreach (var entity in context.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.KeyID, GameStateMatcher.Obtained)))
        {
            savedGame.keysObtained.Add(entity.keyID.value);
        }
    }

    static void SaveChests(GameStateContext context, SavedGame savedGame)
    {
        savedGame.chestsCollected.Clear();
        foreach (var entity in context.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.ChestID, GameStateMatcher.Obtained)))
        {
            savedGame.chestsCollected.Add(entity.chestID.value);
        }
    }

    /// <summary>
    /// Precondition: entities must already exist for every saved QuestID, KeyID, chest ID and
    /// PortalID, because each GetEntityWith result is dereferenced directly. This method only sets
    /// flags to true; entities not listed in the save keep whatever flags they already had.
    /// </summary>
    static public void LoadGame(GameStateContext context)
    {
        SavedGame savedGame = context.savedGame.value;

        // Patching runs first so every value read below comes from migrated data.
        PatchSavedGame(savedGame);

        context.level.value = savedGame.level;
        context.experience.value = savedGame.exp;
        context.gold.value = savedGame.gold;
        context.checkpoint.isSaveStone = savedGame.isSaveStone;
        context.checkpoint.p1position = savedGame.p1position;
        context.checkpoint.p2position = savedGame.p2position;
        context.currentQuest.questID = savedGame.currentQuest;
        context.nextQuest.questID = savedGame.nextQuest;

        foreach (SavedGame.Quest quest in savedGame.questsInProgress)
        {
            QuestEntity entity = Contexts.sharedInstance.quest.GetEntityWithQuestID(quest.id);
            entity.isQuestStarted = true;
            entity.questState.current = quest.state;
            entity.questState.history.Clear();
            entity.questState.history.AddRange(quest.history);
        }
        foreach (QuestID questID in savedGame.questsCompleted)
        {
            Contexts.sharedInstance.quest.GetEntityWithQuestID(questID).isQuestCompleted = true;
        }

        context.equipmentList.value.Clear();
        context.equipmentList.value.AddRange(savedGame.equipmentObtained);
        // Equip commands are built from the saved catEquipment and dogEquipment slots, not from
        // equipmentList.
        EquipItems(context);

        foreach (KeyID keyID in savedGame.keysObtained)
        {
            Contexts.sharedInstance.gameState.GetEntityWithKeyID(keyID).isObtained = true;
        }

        foreach (TriggerID chestID in savedGame.chestsCollected)
        {
            Contexts.sharedInstance.gameState.GetEntityWithChestID(chestID).isObtained = true;
        }

        foreach (PortalID portalID in savedGame.portalsUsed)
        {
            Contexts.sharedInstance.gameState.GetEntityWithPortalID(portalID).isObtained = true;
        }

        context.spellsAttainedList.value.Clear();
        context.spellsAttainedList.value.AddRange(savedGame.spellsAttained);
        EquipSpells(context);

        context.dungeonsCleared.value = savedGame.dungeonsCleared;
        Contexts.sharedInstance.quest.isFinalQuestCompleted = savedGame.isFinalQuestCompleted;
        context.isNewGamePlus = savedGame.isNewGamePlus;
        context.newGamePlusLevel.value = savedGame.newGamePlusLevel;
        context.gameDifficulty.value = savedGame.gameDifficulty;
        context.isMewGame = savedGame.isMewGame;
        // The mew game flags and info are set through Replace calls, while the other fields assign
        // .value directly.
        context.ReplaceMewGameFlags(savedGame.mewGameFlags);
        context.ReplaceMewGameInfo(savedGame.mewGameInfo);
        context.royalArtsFlags.value = savedGame.royalArtsFlags;

        // Restores the stored change list into GameStateUndo and applies it. This mirrors the
        // revert and reapply around the copy step in SaveGame.
        GameStateUndo.Changes.Clear();
        GameStateUndo.Changes.AddRange(savedGame.gameStateChanges);
        GameStateUndo.ApplyAll();

        // Runs last, after all state has been restored from the save.
        Patcher.PatchRetroactiveAchievements(savedGame);
    }

    /// <summary>
    /// Three patches run on every load, whatever the version. Only after that does the version
    /// check decide whether the stepwise migration is needed.
    /// </summary>
    static void PatchSavedGame(SavedGame savedGame)
    {
        Patcher.PatchDungeonsCleared(savedGame);
        Patcher.PatchPlayerMaxLevel(savedGame);
        Patcher.PatchKeys(savedGame); // Needed for Version 1 const patcher to fix keyID error 
        if (savedGame.metadata.version == 6)
        {
            return;
        }
        Debug.LogFormat("SavedGameHelper::PatchSavedGame current version={0} to version={1}", savedGame.metadata.version, 6);
        // Steps the version upward one at a time, running the patch for each version passed. For
        // example, a version-3 save runs case 3, becomes 4 and runs case 4, becomes 5 and runs
        // case 5, then ends at 6. Saves already at 6 or above skip the loop.
        while (savedGame.metadata.version < 6)
        {
            switch (savedGame.metadata.version)
            {
                case 1:
                    Debug.LogFormat("SavedGameHelper::PatchSavedGame applying patch to version 1...");
                    Patcher.PatchDungeonsCleared(savedGame);
                    break;
                case 2:
                    Debug.LogFormat("SavedGameHelper::PatchSavedGame applying patch to version 2...");
                    Patcher.BackupForNewGamePlus(savedGame);
                    break;
                case 3:
                    Debug.LogFormat("SavedGameHelper::PatchSavedGame applying patch to version 3...");
                    Patcher.PatchRoyalArtsFullPawer(savedGame);
                    break;
                case 4:
                    Debug.LogFormat("SavedGameHelper::PatchSavedGame applying patch to version 4...");
                    Patcher.PatchGameDifficulty(savedGame);
                    break;
                case 5:
                    Debug.LogFormat("SavedGameHelper::PatchSavedGame applying patch to version 3...");
                    Patcher.PatchRoyalArtsFullPawer(savedGame);
                    break;
            }
            // Incrementing after each step guarantees the loop ends. A version with no matching
            // case simply advances.
            savedGame.metadata.version++;
        }
    }

    /// <summary>
    /// Stamps the current SavedGame.Version. startTime is set only on the first save and kept after
    /// that. playTime is the wall-clock span since startTime: for example, a start at 10:00 and a
    /// save at 12:30 give 2h30m.
    /// </summary>
    static void UpdateMetadata(SavedGame savedGame)
    {
        savedGame.metadata.version = SavedGame.Version;
        if (!savedGame.metadata.startTime.HasValue)
        {
            savedGame.metadata.startTime = DateTime.Now;
        }
        savedGame.metadata.playTime = DateTime.Now.Subtract(savedGame.metadata.startTime.Value);
        savedGame.metadata.deviceName = SystemInfo.deviceName;
        savedGame.metadata.installGuid = Contexts.sharedInstance.framework.savedSettings.value.installGUID;
        savedGame.metadata.modificationDate = DateTime.Now;
    }

    /// <summary>
    /// Reads the saved slots, not the live equipment. The slot index i is cast to
    /// EquipmentPartType. A slot is skipped when it is null or has no itemData. The saved lists
    /// need at least three entries.
    /// </summary>
    static public void EquipItems(GameStateContext context)
    {
        var savedGame = context.savedGame.value;
        for (int i = 0; i < 3; i++)
        {
            if (savedGame.catEquipment[i] != null && savedGame.catEquipment[i].itemData != null)
            {
                context.CreateEquipItemCommand(savedGame.catEquipment[i].itemData, Owner.Cat, (EquipmentPartType)i);
            }
            if (savedGame.dogEquipment[i] != null && savedGame.dogEquipment[i].itemData != null)
            {
                context.CreateEquipItemCommand(savedGame.dogEquipment[i].itemData, Owner.Dog, (EquipmentPartType)i);
            }
        }
    }

    /// <summary>
    /// Issues an unequip only for slots the saved record lists as filled, so it follows the save,
    /// not the live equipment.
    /// </summary>
    static public void UnequipItems(GameStateContext context)
    {
        var savedGame = context.savedGame.value;
        for (int i = 0; i < 3; i++)
        {
            if (savedGame.catEquipment[i] != null && savedGame.catEquipment[i].itemData != null)
            {
                context.CreateUnequipItemCommand(Owner.Cat, (EquipmentPartType)i);
            }
            if (savedGame.dogEquipment[i] != null && savedGame.dogEquipment[i].itemData != null)
            {
                context.CreateUnequipItemCommand(Owner.Dog, (EquipmentPartType)i);
            }
        }
    }

    /// <summary>
    /// Unlike EquipItems, empty spell slots are explicitly set to null in the live equippedSpells.
    /// Filled slots get an equip command with the slot index i.
    /// </summary>
    static void EquipSpells(GameStateContext context)
    {
        var savedGame = context.savedGame.value;

        for (int i = 0; i < 4; ++i)
        {
            if (savedGame.catSpells[i] != null)
            {
                Contexts.sharedInstance.gameState.CreateEquipSpellCommand(savedGame.catSpells[i].data, Owner.Cat, i);
            }
            else
            {
                Contexts.sharedInstance.gameState.equippedSpells.catSpells[i] = null;
            }

            if (savedGame.dogSpells[i] != null)
            {
                Contexts.sharedInstance.gameState.CreateEquipSpellCommand(savedGame.dogSpells[i].data, Owner.Dog, i);
            }
            else
            {
                Contexts.sharedInstance.gameState.equippedSpells.dogSpells[i] = null;
            }
        }
    }

    /// <summary>
    /// Clears quest, chest, key and dungeon progress in both the contexts and the save. It then
    /// snapshots level, exp, gold, equipment and spells into newGamePlusInfo and writes the save.
    /// Level, gold, equipment and spells themselves are not reset here.
    /// </summary>
    static public void ClearProgressForNewGamePlus(GameStateContext context)
    {
        ClearQuestProgress(context);
        ClearChestProgress(context);
        ClearKeyProgress(context);
        ClearDungeonProgress(context);

        SavedGame savedGame = context.savedGame.value;

        //cloned items obtained from backup info
        List<Equipment> equipmentObtained = new List<Equipment>();
        foreach (Equipment item in savedGame.equipmentObtained)
        {
            // New Equipment objects are created so later upgrades to the live items do not alter
            // the snapshot. prevLevel is copied after construction.
            Equipment itemClone = new Equipment(item.itemData, item.level);
            itemClone.prevLevel = item.prevLevel;
            equipmentObtained.Add(itemClone);
        }

        List<Equipment> catEquipment = new List<Equipment>();
        for (int i = 0; i < 3; i++)
        {
            var item = savedGame.catEquipment[i];
            // Null slots stay null, so the snapshot keeps all three entries in their original
            // positions.
            var itemClone = item == null ? null : new Equipment(item.itemData, item.level);
            if (item != null)
            {
                itemClone.prevLevel = item.prevLevel;
            }
            catEquipment.Add(itemClone);
        }

        List<Equipment> dogEquipment = new List<Equipment>();
        for (int i = 0; i < 3; i++)
        {
            var item = savedGame.dogEquipment[i];
            var itemClone = item == null ? null : new Equipment(item.itemData, item.level);
            if (item != null)
            {
                itemClone.prevLevel = item.prevLevel;
            }
            dogEquipment.Add(itemClone);
        }

        List<SpellAttained> spellsAttained = new List<SpellAttained>();
        foreach (SpellAttained spell in savedGame.spellsAttained)
        {
            // Each spell is copied field by field into a new SpellAttained, so the snapshot does
            // not share objects with the save's lists.
            SpellAttained spellClone = new SpellAttained();
            spellClone.data = spell.data;
            spellClone.level = spell.level;
            spellClone.prevLevel = spell.prevLevel;
            spellsAttained.Add(spellClone);
        }

        List<SpellAttained> catSpells = new List<SpellAttained>();
        for (int i = 0; i < 4; i++)
        {
            var spell = savedGame.catSpells[i];
            var spellClone = spell == null ? null : new SpellAttained();
            if (spell != null)
            {
                spellClone.data = spell.data;
                spellClone.level = spell.level;
                spellClone.prevLevel = spell.prevLevel;
            }
            catSpells.Add(spellClone);
        }

        List<SpellAttained> dogSpells = new List<SpellAttained>();
        for (int i = 0; i < 4; i++)
        {
            var spell = savedGame.dogSpells[i];
            var spellClone = spell == null ? null : new SpellAttained();
            if (spell != null)
            {
                spellClone.data = spell.data;
                spellClone.level = spell.level;
                spellClone.prevLevel = spell.prevLevel;
            }
            dogSpells.Add(spellClone);
        }

        //load cloned item into saved game level cap, level, exp,gold,equipment, spells, in order
        savedGame.newGamePlusInfo = new SavedGame.NewGamePlusInfo()
        {
            level = savedGame.level,
            exp = savedGame.exp,
            gold = savedGame.gold,
            equipmentObtained = equipmentObtained,
            catEquipment = catEquipment,
            dogEquipment = dogEquipment,
            spellsAttained = spellsAttained,
            catSpells = catSpells,
            dogSpells = dogSpells
        };
        // Written immediately, with no error callback.
        savedGame.Save(null);
    }

    /// <summary>
    /// Checks the saved keysObtained list, not the live entity flags. It creates an add-key command
    /// only for a New Game Plus save that lacks the key, and returns true only when a command was
    /// created.
    /// </summary>
    static public bool NGPlusCheckAndAddInfinityDungeon(GameStateContext context, KeyID lionKey)
    {
        SavedGame savedGame = context.savedGame.value;
        if (savedGame.isNewGamePlus && !savedGame.keysObtained.Contains(lionKey))
        {
            Contexts.sharedInstance.gameState.CreateAddKeyCommand(lionKey);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resets every quest entity, plus the quest fields in both the context and the save. The
    /// hasQuestState check is needed because an entity can lack that component.
    /// </summary>
    static void ClearQuestProgress(GameStateContext context)
    {
        foreach (var quest in Contexts.sharedInstance.quest.GetEntities(QuestMatcher.QuestID))
        {
            quest.isQuestStarted = false;
            if (quest.hasQuestState)
            {
                quest.questState.current = null;
                quest.questState.history.Clear();
            }
            quest.isQuestCompleted = false;
        }

        context.currentQuest.questID = null;
        context.nextQuest.questID = null;

        Contexts.sharedInstance.quest.isFinalQuestCompleted = false;

        SavedGame savedGame = context.savedGame.value;
        savedGame.currentQuest = null;
        savedGame.nextQuest = null;
        savedGame.questsInProgress.Clear();
        savedGame.questsCompleted.Clear();
        savedGame.isFinalQuestCompleted = false;
    }

    static void ClearChestProgress(GameStateContext context)
    {
        // Queries Contexts.sharedInstance.gameState, while the key and portal clears query the
        // context parameter.
        foreach (var chest in Contexts.sharedInstance.gameState.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.ChestID, GameStateMatcher.Obtained)))
        {
            chest.isObtained = false;
        }

        context.savedGame.value.chestsCollected.Clear();
    }

    static void ClearKeyProgress(GameStateContext context)
    {
        foreach (var key in context.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.KeyID, GameStateMatcher.Obtained)))
        {
            key.isObtained = false;
        }

        context.savedGame.value.keysObtained.Clear();
    }

    /// <summary>
    /// Clears the Obtained flag on portals and zeroes the dungeon count in both the context and the
    /// save.
    /// </summary>
    static void ClearDungeonProgress(GameStateContext context)
    {
        foreach (var key in context.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.PortalID, GameStateMatcher.Obtained)))
        {
            key.isObtained = false;
        }

        context.dungeonsCleared.value = 0;

        SavedGame savedGame = context.savedGame.value;
        savedGame.dungeonsCleared = 0;
        savedGame.portalsUsed.Clear();
    }

    /// <summary>
    /// Unequips according to the saved slots, then copies the live equippedItems back into the
    /// SavedGame in memory. Nothing is written to disk here.
    /// </summary>
    static public void UpdateSavedGameForNakedPaws(GameStateContext context)
    {
        UnequipItems(context);
        SaveEquipment(context, context.savedGame.value);
    }

    /// <summary>
    /// Restores the snapshot taken by ClearProgressForNewGamePlus into the save only; the live
    /// contexts are not touched. If newGamePlusInfo is null, nothing changes and nothing is
    /// written.
    /// </summary>
    static public void RestartNewGamePlus(SavedGame savedGame)
    {
        SavedGame.NewGamePlusInfo ngplusInfo = savedGame.newGamePlusInfo;
        if (ngplusInfo != null)
        {
            savedGame.level = ngplusInfo.level;
            savedGame.exp = ngplusInfo.exp;
            savedGame.gold = ngplusInfo.gold;
            savedGame.equipmentObtained.Clear();
            foreach (var item in ngplusInfo.equipmentObtained)
            {
                // Copies are made instead of reusing the snapshot's objects, so progress after the
                // restart cannot alter the snapshot and it can be restored again.
                var itemClone = new Equipment(item.itemData, item.level);
                itemClone.prevLevel = item.prevLevel;
                savedGame.equipmentObtained.Add(itemClone);
            }

            savedGame.catEquipment.Clear();
            for (int i = 0; i < 3; i++)
            {
                var item = ngplusInfo.catEquipment[i];
                var itemClone = item == null ? null : new Equipment(item.itemData, item.level);
                if (item != null)
                {
                    itemClone.prevLevel = item.prevLevel;
                }
                savedGame.catEquipment.Add(itemClone);
            }

            savedGame.dogEquipment.Clear();
            for (int i = 0; i < 3; i++)
            {
                var item = ngplusInfo.dogEquipment[i];
                var itemClone = item == null ? null : new Equipment(item.itemData, item.level);
                if (item != null)
                {
                    itemClone.prevLevel = item.prevLevel;
                }
                savedGame.dogEquipment.Add(itemClone);
            }

            savedGame.spellsAttained.Clear();
            foreach (SpellAttained spell in ngplusInfo.spellsAttained)
            {
                SpellAttained spellClone = new SpellAttained();
                spellClone.data = spell.data;
                spellClone.level = spell.level;
                spellClone.prevLevel = spell.prevLevel;
                savedGame.spellsAttained.Add(spellClone);
            }

            savedGame.catSpells.Clear();
            for (int i = 0; i < 4; i++)
            {
                var spell = ngplusInfo.catSpells[i];
                var spellClone = spell == null ? null : new SpellAttained();
                if (spell != null)
                {
                    spellClone.data = spell.data;
                    spellClone.level = spell.level;
                    spellClone.prevLevel = spell.prevLevel;
                }
                savedGame.catSpells.Add(spellClone);
            }

            savedGame.dogSpells.Clear();
            for (int i = 0; i < 4; i++)
            {
                var spell = ngplusInfo.dogSpells[i];
                var spellClone = spell == null ? null : new SpellAttained();
                if (spell != null)
                {
                    spellClone.data = spell.data;
                    spellClone.level = spell.level;
                    spellClone.prevLevel = spell.prevLevel;
                }
                savedGame.dogSpells.Add(spellClone);
            }

            savedGame.Save(null);
        }
    }

    /// <summary>
    /// Resets the save to level 1 with zero exp and gold, and empties quests, items, spells,
    /// chests, keys and portals, then writes it. Slot lists are nulled by index rather than
    /// cleared, so EquipItems and EquipSpells still find three and four entries. isMewGame, the mew
    /// game flags, the New Game Plus fields and the difficulty are left as they are.
    /// </summary>
    static public void ClearMewGameProgress(SavedGame savedGame)
    {
        savedGame.level = 1;
        savedGame.exp = 0;
        savedGame.gold = 0;

        savedGame.equipmentObtained.Clear();
        for (int i = 0; i < 3; i++)
        {
            savedGame.catEquipment[i] = null;
            savedGame.dogEquipment[i] = null;
        }

        savedGame.spellsAttained.Clear();
        for (int i = 0; i < 4; i++)
        {
            savedGame.catSpells[i] = null;
            savedGame.dogSpells[i] = null;
        }

        savedGame.currentQuest = null;
        savedGame.nextQuest = null;
        savedGame.questsInProgress.Clear();
        savedGame.questsCompleted.Clear();
        savedGame.isFinalQuestCompleted = false;

        // With the change list empty, a later LoadGame has no GameStateUndo changes to apply.
        savedGame.gameStateChanges.Clear();

        savedGame.chestsCollected.Clear();
        savedGame.keysObtained.Clear();
        savedGame.dungeonsCleared = 0;
        savedGame.portalsUsed.Clear();

        savedGame.Save(null);
    }

    /// <summary>
    /// Summarizes the cache, so FetchLocalSavedGames must run first. For example, a mew game save
    /// with the final quest done but not IsMewGameCompleted and not NG+ sets only hasSomeSave and
    /// hasCompletedSave. hasValidNGPlusSave is set only by saves that are not mew games.
    /// </summary>
    static public void GetSaveStatus(out bool hasSomeSave, out bool hasCompletedSave, out bool hasCompletedMewGame, out bool hasValidNGPlusSave)
    {
        hasSomeSave = hasCompletedSave = hasCompletedMewGame = hasValidNGPlusSave = false;
        for (int i = 0; i < localSavedGames.Count; ++i)
        {
            SavedGame savedGame = localSavedGames[i];
            if (savedGame != null)
            {
                hasSomeSave = true;

                if (savedGame.isMewGame || savedGame.isNewGamePlus || savedGame.isFinalQuestCompleted)
                {
                    hasCompletedSave = true;
                }

                if (savedGame.isMewGame)
                {
                    if (savedGame.isNewGamePlus || savedGame.IsMewGameCompleted)
                    {
                        hasCompletedMewGame = true;
                    }
                }
                else if (savedGame.isNewGamePlus || savedGame.isFinalQuestCompleted)
                {
                    hasValidNGPlusSave = true;
                }
            }
        }
    }
}

/// <summary>
/// Serializes SavedGame.Metadata.
/// </summary>
public class SavedGameMetadataSerializationSurrogate : System.Runtime.Serialization.ISerializationSurrogate
{

    // Method called to serialize a SavedGame.Metadata object
    public void GetObjectData(System.Object obj, System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        Debug.Log("SavedGameMetadata GetObjectData");
        SavedGame.Metadata metadata = (SavedGame.Metadata)obj;
        // Only these four fields are written. SetObjectData reads them back under the same keys,
        // so the names in both methods must match.
        info.AddValue("version", metadata.version);
        info.AddValue("playTime", metadata.playTime);
        info.AddValue("deviceName", metadata.deviceName);
        info.AddValue("installGuid", metadata.installGuid);
    }

    // Method called to deserialize a SavedGame.Metadata object
    public System.Object SetObjectData(System.Object obj, System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, System.Runtime.Serialization.ISurrogateSelector selector)
    {
        Debug.Log("SavedGameMetadata SetObjectData");
        SavedGame.Metadata metadata = (SavedGame.Metadata)obj;
        // Each value is read by key and cast to its exact type. SerializationInfo.GetValue throws
        // when a key is absent.
        metadata.version = (int)info.GetValue("version", typeof(int));
        metadata.playTime = (TimeSpan)info.GetValue("playTime", typeof(TimeSpan));
        metadata.deviceName = (string)info.GetValue("deviceName", typeof(string));
        metadata.installGuid = (Guid)info.GetValue("installGuid", typeof(Guid));
        // The same instance that was passed in is filled and returned.
        obj = metadata;
        return obj;
    }
}
