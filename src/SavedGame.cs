/*
 * Holds one player's save state as a binary-serializable object and moves it to and from a path
 * through the framework's file system service. Save, HasSavedGame, Load and Delete each first test
 * the SavedGame feature flag. When that flag is off, saving and deleting do nothing, HasSavedGame
 * reports false, and Load hands back a fresh default instance. The constructor sets defaults for a
 * new game, and the OnDeserializing hook covers the single field that needs a default when
 * loading.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using CatQuest.Data;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using CatQuest;
using Logger = Gardaro.Framework.Logger;

[System.Serializable]
public class SavedGame {
    /// <summary>
    /// Only the constructor writes this into metadata.version, so a loaded save keeps the version
    /// it was written with.
    /// </summary>
    public const int Version = 6;

    [System.Serializable]
    public class NewGamePlusInfo {
        public int level;
        public int exp;
        public int gold;

        public List<Equipment> equipmentObtained;
        public List<Equipment> catEquipment;
        public List<Equipment> dogEquipment;

        public List<SpellAttained> spellsAttained;
        public List<SpellAttained> catSpells;
        public List<SpellAttained> dogSpells;

        /// <summary>
        /// Starts carried-over progress at the same defaults a new SavedGame uses.
        /// </summary>
        public NewGamePlusInfo() {
            level = 1;
            equipmentObtained = new List<Equipment>();
            // Pre-filled with three nulls so slot indices 0 to 2 can be assigned directly without
            // adding entries first.
            catEquipment = new List<Equipment>{null, null, null};
            dogEquipment = new List<Equipment>{null, null, null};
            spellsAttained = new List<SpellAttained>();
            // Four null entries give spell slot indices 0 to 3.
            catSpells = new List<SpellAttained>{null, null, null, null};
            dogSpells = new List<SpellAttained>{null, null, null, null};
        }
    }

    [System.Serializable]
    public struct Metadata {
        public int version;
        /// <summary>
        /// Nullable and never set by the constructor, so it stays null until assigned.
        /// </summary>
        public DateTime? startTime;
        public TimeSpan playTime;
        public string deviceName;
        public Guid installGuid;
        public DateTime modificationDate;
    }

    [System.Serializable]
    public struct Quest {
        public QuestID id;
        public string state;
        public string[] history;
    }

    public Metadata metadata;

    public int level;
    public int exp;
    public int gold;
    public Vector3 p1position;
    public Vector3 p2position;
    public bool isSaveStone;
    public List<TriggerID> chestsCollected;
    public QuestID currentQuest;
    public List<Quest> questsInProgress;
    public List<QuestID> questsCompleted;
    public QuestID nextQuest;
    public List<Equipment> equipmentObtained;
    public List<Equipment> catEquipment;
    public List<Equipment> dogEquipment;
    public List<KeyID> keysObtained;
    public List<PortalID> portalsUsed;
    public List<SpellAttained> spellsAttained;
    public List<SpellAttained> catSpells;
    public List<SpellAttained> dogSpells;
    public int dungeonsCleared;
    public RoyalArtsFlags royalArtsFlags;

    public List<GameStateChange> gameStateChanges;

    public bool isFinalQuestCompleted;

    // New Game+
    public bool isNewGamePlus;
    public int newGamePlusLevel;
    public NewGamePlusInfo newGamePlusInfo;
    public int highestNewGamePlusLevelCompleted;

    public bool isMewGame;
    public MewGameFlags mewGameFlags;
    public MewGameInfo mewGameInfo;

    public GameDifficulty gameDifficulty;

    /// <summary>
    /// Not marked NonSerialized, so it is written into the file, but Load replaces it with the path
    /// the save was actually read from.
    /// </summary>
    string savedGamePath;

    public string path { get { return savedGamePath; } }

    public SavedGame(string path) {
        level = 1;
        chestsCollected = new List<TriggerID>();
        questsInProgress = new List<Quest>();
        questsCompleted = new List<QuestID>();
        equipmentObtained = new List<Equipment>();
        catEquipment = new List<Equipment>{null, null, null};
        dogEquipment = new List<Equipment>{null, null, null};
        keysObtained = new List<KeyID>();
        portalsUsed = new List<PortalID>();
        spellsAttained = new List<SpellAttained>();
        catSpells = new List<SpellAttained>{null, null, null, null};
        dogSpells = new List<SpellAttained>{null, null, null, null};
        gameStateChanges = new List<GameStateChange>();
        gameDifficulty = GameDifficulty.Normal;

        savedGamePath = path;
        // Every other metadata member keeps its struct default.
        metadata.version = Version;
    }

    public void Save(System.Action<System.Exception> onError = null) {
        Debug.LogFormat("[GA_DEBUG]:SavedGame.Save() called for path {0}", path);
        // Both bits must be set; the bitwise AND leaves only the SavedGame bits, which must equal
        // the flag.
        if ((Contexts.sharedInstance.framework.features.value & Features.SavedGame) != Features.SavedGame)
            return;
        try {
            Contexts.sharedInstance.framework.fileSystemService.value.Serialize(savedGamePath, this);
        } catch (IOException e) {
            // The low 16 bits hold a Win32 code. For example, a sharing violation with HRESULT
            // 0x80070020 masks to 0x20, which is 32.
            int errorCode = Marshal.GetHRForException(e);
            if ((errorCode & 0xFFFF) == 32 || // ERROR_SHARING_VIOLATION
                (errorCode & 0xFFFF) == 1175) { // ERROR_SAVE_ON_OTHER_STATION
                // These codes only add a warning; onError receives every IOException either way.
                Debug.LogWarningFormat("StandaloneFileSystem::Write Caught IOException Code: {0}", errorCode);
            }

            if (onError != null)
                onError(e);
        } catch (Exception e) {
            // Nothing is rethrown, so a failed write reaches the caller only through onError.
            int errorCode = Marshal.GetHRForException(e);
            Debug.LogWarningFormat("StandaloneFileSystem::Write Caught Exception Code: {0}", errorCode);
            if (onError != null)
                onError(e);
        }
    }

    public static bool HasSavedGame(string path) {
        if ((Contexts.sharedInstance.framework.features.value & Features.SavedGame) != Features.SavedGame)
            return false;
        // Reports false when the feature is off, even if a file exists at path.
        return Contexts.sharedInstance.framework.fileSystemService.value.Exists(path);
    }

    public static SavedGame Load(string path) {
        Debug.Log("[GA_DEBUG]:SavedGame.Load(path=" + path + ") called");
        if ((Contexts.sharedInstance.framework.features.value & Features.SavedGame) != Features.SavedGame)
            return new SavedGame(path);
        // Failures from reading or deserializing are not caught here and reach the caller.
        var savedGame = Contexts.sharedInstance.framework.fileSystemService.value.Deserialize<SavedGame>(path);
        savedGame.savedGamePath = path;
        return savedGame;
    }

    public bool IsSameSavedGame(SavedGame savedGame) {
        // Compares paths only, so two objects loaded from the same path count as the same game.
        // savedGame must not be null.
        return path == savedGame.path;
    }

    public void Delete(System.Action<System.Exception> onError = null) {
        if ((Contexts.sharedInstance.framework.features.value & Features.SavedGame) != Features.SavedGame)
            return;
        // Unlike Save, failures from the delete are not caught here.
        Contexts.sharedInstance.framework.fileSystemService.value.Delete(savedGamePath);
    }

    public bool IsMewGameCompleted {
        get {
            // Evaluation short-circuits, so mewGameInfo is read only after both flags are true.
            return isMewGame && isFinalQuestCompleted && mewGameInfo.receivedRewards;
        }
    }

    /// <summary>
    /// BinaryFormatter does not run the constructor, so this hook is the only place a default is
    /// set on load. It runs before stored values are applied: a stream that supplies gameDifficulty
    /// overwrites Normal, and one that does not leaves Normal in place.
    /// </summary>
    [OnDeserializing]
    void DeserializeDefaults(StreamingContext context) {
        gameDifficulty = GameDifficulty.Normal;
    }
}
