/*
 * One-off fixes applied to a loaded SavedGame or to save files: recounting cleared dungeons,
 * copying saves between folders, re-running achievement checks, clamping the player level, backing
 * up before new game plus, granting royal arts, resetting difficulty, and adding keys earned by
 * completed quests. The methods share no state and can run independently, each writing its result
 * back into the save passed in. Two of them end by invoking AchievementSystem.checkAchievement so
 * unlocks are evaluated against the patched data.
 */
using System;
using System.IO;
using System.Text;
using CatQuest.Data;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using CatQuest;
using Object = UnityEngine.Object;

public static class Patcher
{
    public static void Initialize() { }

    public static void PatchDungeonsCleared(SavedGame savedGame)
    {
        Debug.Log("Patcher.PatchDungeonsCleared running patch...");
        int savedDungeonsCleared = savedGame.dungeonsCleared;
        int recalculatedDungeonsCleared = 0;
        // Walks every scene in the scene database; overworld, subscene and zero-dimension scenes
        // are skipped, and any other scene counts only if it lists spells or chests.
        foreach (SceneData sceneData in BaseDatabase<SceneDatabase, SceneData>.Instance.entries)
        {
            SceneType sceneType = ScriptingUtils.GetSceneTypeFromName(sceneData.sceneName);
            
            switch (sceneType)
            {
                case SceneType.Overworld:
                    // continue inside the switch applies to the foreach, so the scene is skipped
                    // entirely.
                    continue;
                case SceneType.Subscene:
                    continue;
                case SceneType.ZeroDimension:
                    continue;
            }
            
            bool hasSpells = sceneData.spells.Length > 0;
            // TrueForAll is true for an empty array, which is why hasSpells guards it and a scene
            // without spells never reports all spells obtained.
            bool obtainedAllSpells = hasSpells && Array.TrueForAll(sceneData.spells, spellData => {
                return SavedGameValidator.IsSpellObtained(savedGame, spellData);
            });
            bool hasChests = sceneData.chests.Length > 0;
            bool obtaineAllChests = hasChests && Array.TrueForAll(sceneData.chests, triggerID => {
                return SavedGameValidator.IsChestObtained(savedGame, triggerID);
            });
            // Reduces to: chests exist and all are obtained, and if spells exist all of them are
            // obtained too. Example: 2 spells both obtained and 3 chests with 1 missing gives
            // false; no spells and 1 collected chest gives true. A scene with spells but no chests
            // is never counted as cleared.
            bool isCleared = (hasSpells && obtainedAllSpells && hasChests && obtaineAllChests) || (!hasSpells && hasChests && obtaineAllChests);
            
            if (hasSpells || hasChests)
            {
                if (isCleared)
                {
                    recalculatedDungeonsCleared++;
                }
                else
                {
                    Debug.LogWarningFormat("{0} not cleared!", sceneData.sceneName);
                    // Only missing chests are listed in the log; missing spells are not.
                    foreach (TriggerID triggerID in sceneData.chests)
                    {
                        if (!SavedGameValidator.IsChestObtained(savedGame, triggerID))
                        {
                            Debug.LogWarningFormat("{0} not obtained!", triggerID.name);
                        }
                    }
                }
            }
        }

        // The saved count is overwritten whether it was higher or lower; the old value survives
        // only in the log below.
        savedGame.dungeonsCleared = recalculatedDungeonsCleared;
        StringBuilder sb = new StringBuilder();
        sb.AppendLine($"==Patch Dungeons Cleared==");
        // 73 appears only in the log text and takes no part in the calculation.
        sb.AppendFormat("Expected={0}\n", 73);
        sb.AppendFormat("Saved={0}\n", savedDungeonsCleared);
        sb.AppendFormat("Actual={0}", recalculatedDungeonsCleared);
        Debug.Log(sb.ToString());
        // Runs after the count is written back, so the check is made against the recalculated
        // value.
        AchievementSystem.checkAchievement.Invoke(AchievementID.DungeonMaster);
    }

    /// <summary>
    /// Copies settings and the three save slots from the documents folder to local app data;
    /// missing sources are skipped, and File.Copy throws if the destination already exists.
    /// </summary>
    public static void PatchSavedGamesPath()
    {
        string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        string persistentDataPath = Application.persistentDataPath;
        
        Debug.LogFormat("Documents Path = {0}", documentsPath);
        Debug.LogFormat("AppData Path = {0}", appDataPath);
        Debug.LogFormat("PersistentData Path = {0}", persistentDataPath);

        string[] paths = {Constants.Paths.SavedSettings, Constants.Paths.SavedGame1, Constants.Paths.SavedGame2, Constants.Paths.SavedGame3};
        for (int i = 0; i < paths.Length; i++)
        {
            // Each entry is resolved under BasePath on both sides, so source and destination
            // differ only in their special-folder root.
            string relativePath = Path.Combine(Constants.Paths.BasePath, paths[i]);
            string source = Path.Combine(documentsPath, relativePath);
            string destination = Path.Combine(appDataPath, relativePath);
            if (!File.Exists(source))
            {
                continue;
            }
            // CreateDirectory builds any missing parent folders and does nothing when they already
            // exist.
            Directory.CreateDirectory(Path.GetDirectoryName(destination));
            File.Copy(source, destination);
        }
    }

    public static void PatchRetroactiveAchievements(SavedGame savedGame)
    {
        Debug.Log("Patcher.PatchRetroactiveAchievements running patch...");
        
        // These checks run unconditionally; only CatventureBegins depends on the save, requiring
        // at least one completed quest.
        AchievementSystem.checkAchievement.Invoke(AchievementID.Kinghood);
        AchievementSystem.checkAchievement.Invoke(AchievementID.DungeonMaster);
        AchievementSystem.checkAchievement.Invoke(AchievementID.FurriendOfThePeople);
        AchievementSystem.checkAchievement.Invoke(AchievementID.PawsTogether);
        AchievementSystem.checkAchievement.Invoke(AchievementID.ArcanePaws);
        AchievementSystem.checkAchievement.Invoke(AchievementID.FashionistaTails);

        if (savedGame.questsCompleted.Count > 0)
        {
            AchievementSystem.checkAchievement.Invoke(AchievementID.CatventureBegins);
        }
        
        AchievementSystem.checkAchievement.Invoke(AchievementID.RoyalFur);
    }

    public static void PatchPlayerMaxLevel(SavedGame savedGame)
    {
        // Levels above 999 are clamped and exp set to the next-level requirement; e.g. level 1200
        // becomes 999 with exp = GetExpToNextLevel(999), while levels up to 999 are left
        // untouched.
        if (savedGame.level > 999)
        {
            savedGame.level = 999;
            savedGame.exp = Formula.GetExpToNextLevel(999);
        }
    }

    public static void BackupForNewGamePlus(SavedGame savedGame)
    {
        // as yields null when the service is not a StandaloneFileSystem; the Copy call then throws
        // inside the try and only the warning below is logged.
        StandaloneFileSystem standaloneFS = Contexts.sharedInstance.framework.fileSystemService.value as StandaloneFileSystem;
        
        try
        {
            string backupPath = savedGame.path;
            // The backup sits beside the save with a suffix; e.g. a save at slot1.sav is copied to
            // slot1.sav.newgameplusbackup.
            string newGamePath = $"{backupPath}.newgameplusbackup";
            standaloneFS.Copy(backupPath, newGamePath, overwrite: false);
        }
        catch (Exception _)
        {
            Debug.LogWarningFormat(
                "Patcher.BackupForNewGamePlus unable to backup Version={0} file at path={1}.",
                savedGame.metadata.version,
                savedGame.path
            );
        }
    }

    public static void PatchRoyalArtsFullPawer(SavedGame savedGame)
    {
        // currentQuest is null-checked before its name is read.
        bool isMainQuest014Active = savedGame.currentQuest != null && savedGame.currentQuest.name == "MainQuest_014";
        bool isMainQuest014Completed = false;
        bool isMainQuest016Completed = false;
        // One pass over completed quests records whether MainQuest_014 and MainQuest_016 appear.
        foreach (QuestID completedQuest in savedGame.questsCompleted)
        {
            if (completedQuest.name == "MainQuest_014")
            {
                isMainQuest014Completed = true;
            }
            else if (completedQuest.name == "MainQuest_016")
            {
                isMainQuest016Completed = true;
            }
        }

        bool isExempt = false;
        // For existing players
        if (!savedGame.isNewGamePlus)
        {
            // Outside new game plus, a save stays exempt until MainQuest_016 is completed.
            isExempt = !isMainQuest016Completed;
        }
        // For players starting new game plus
        else
        {
            // In new game plus, only a save that has reached MainQuest_014 (active or completed)
            // without finishing MainQuest_016 is exempt; e.g. 014 done and 016 not done is exempt,
            // while neither done gets all four arts.
            isExempt = (isMainQuest014Active || isMainQuest014Completed) && !isMainQuest016Completed;
        }
        
        if (!isExempt)
        {
            // Non-exempt saves are given FourArts, replacing whatever flags they had.
            savedGame.royalArtsFlags = RoyalArtsFlags.FourArts;
        }
    }

    public static void PatchGameDifficulty(SavedGame savedGame)
    {
        // Every save passed in is set to Normal, whatever difficulty it had before.
        savedGame.gameDifficulty = GameDifficulty.Normal;
    }

    public static void PatchKeys(SavedGame savedGame)
    {
        QuestKeyMapping questKeyMapping = QuestKeyMapping.Instance;
        foreach (QuestID completedQuest in savedGame.questsCompleted)
        {
            // Completed quests without a mapping are skipped; for mapped ones each key is added at
            // most once thanks to the Contains check, so running the patch again changes nothing.
            if (questKeyMapping.TryFindMapping(completedQuest, out QuestKeyMapping.Map map))
            {
                foreach (KeyID keyID in map.keys)
                {
                    if (!savedGame.keysObtained.Contains(keyID))
                    {
                        savedGame.keysObtained.Add(keyID);
                    }
                }
            }
        }
    }
}
