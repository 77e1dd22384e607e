/*
 * Holds version 2 of the saved game: metadata, player level, experience, gold and positions, quest
 * progress, equipment and spell slots, keys, portals, chests, royal arts and game-state changes.
 * Save, HasSavedGame and Load all go through the framework file system service. Each first checks
 * that the framework features include SavedGame. When they do not, Save does nothing, HasSavedGame
 * reports false and Load returns a new empty SavedGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CatQuest.Data;
using CatQuest;

[Serializable]
public class SavedGameVersion2
{
    public const int Version = 2;

    /// <summary>
    /// Single-bit values that combine; for example, Metadata | Chests is 9.
    /// </summary>
    [Flags]
    public enum Flags
    {
        None            = 0,

        Metadata        = 1 << 0,
        PlayerProgress  = 1 << 1,
        QuestProgress   = 1 << 2,
        Chests          = 1 << 3,
        Equipments      = 1 << 4,
        Spells          = 1 << 5,
        Keys            = 1 << 6,
        Portals         = 1 << 7,
        RoyalArts       = 1 << 8
    }

    [Serializable]
    public struct Metadata
    {
        public int version;
        /// <summary>
        /// Nullable, so a save can have no recorded start time.
        /// </summary>
        public DateTime? startTime;
        public TimeSpan playTime;
        public string deviceName;
        public System.Guid installGuid;
        public DateTime modificationDate;
    }

    public Metadata metadata;

    // Player Progress
    public int level = 1;
    public int exp;
    public int gold;
    public Vector3 p1position;
    public Vector3 p2position;
    public bool isSaveStone;

    public List<TriggerID> chestsCollected = new List<TriggerID>();

    // Quest Progress
    public QuestID currentQuest;

    [Serializable]
    public struct Quest
    {
        public QuestID id;
        public string state;
        public string[] history;
    }

    public List<Quest> questsInProgress = new List<Quest>();
    public List<QuestID> questsCompleted = new List<QuestID>();
    public QuestID nextQuest;
    public List<Equipment> equipmentObtained = new List<Equipment>();
    /// <summary>
    /// Three empty slots per character from the start, so slot indexes 0 to 2 exist before anything
    /// is equipped.
    /// </summary>
    public List<Equipment> catEquipment = new List<Equipment>() { null, null, null };
    public List<Equipment> dogEquipment = new List<Equipment>() { null, null, null };
    public List<KeyID> keysObtained = new List<KeyID>();
    public List<PortalID> portalsUsed = new List<PortalID>();
    public List<SpellAttained> spellsAttained = new List<SpellAttained>();
    /// <summary>
    /// Four empty spell slots per character, indexes 0 to 3.
    /// </summary>
    public List<SpellAttained> catSpells = new List<SpellAttained>() { null, null, null, null };
    public List<SpellAttained> dogSpells = new List<SpellAttained>() { null, null, null, null };
    public int dungeonsCleared;
    public RoyalArtsFlags royalArtsFlags;

    public List<GameStateChange> gameStateChanges = new List<GameStateChange>();

    private string savedGamePath;
    public string path { get { return savedGamePath;} }
    
    /// <summary>
    /// Excluded from serialization, so a loaded save does not take a dirty flag from the file.
    /// </summary>
    [NonSerialized]
    public bool isDirty;

    public SavedGameVersion2(string path)
    {
        savedGamePath = path;
        // Stamps the format version into the metadata so it is written with the save.
        metadata.version = Version;
    }

    public void Save(Action<System.Exception> onError = null)
    {
        Debug.Log("[GA_DEBUG]:SavedGame.Save() called");

        var contexts    = Contexts.sharedInstance;
        var features    = contexts.framework.features.value;
        // All bits of Features.SavedGame must be present, not just any of them.
        if ((features & Features.SavedGame) != Features.SavedGame)
        {
            return;
        }
        var fileSystem  = contexts.framework.fileSystemService.value;

        try
        {
            fileSystem.Serialize(savedGamePath, this);
        }
        catch (System.IO.IOException ex)
        {
            int hr                   = System.Runtime.InteropServices.Marshal.GetHRForException(ex);
            const int ERROR_SHARING_VIOLATION = 32;
            const int ERROR_UNABLE_TO_REMOVE_REPLACED = 1175;
            // Only these two named codes add a warning log; every IOException still reaches
            // onError when a callback is given.
            if (hr == ERROR_SHARING_VIOLATION || hr == ERROR_UNABLE_TO_REMOVE_REPLACED)
            {
                Debug.LogWarningFormat("StandaloneFileSystem::Write Caught IOException Code: {0}", hr);
            }
            // Failures are reported only through the optional callback and never rethrown; with no
            // callback they are only logged or pass silently.
            if (onError != null)
                onError(ex);
        }
        catch (System.Exception ex)
        {
            int hr = System.Runtime.InteropServices.Marshal.GetHRForException(ex);

            Debug.LogWarningFormat("StandaloneFileSystem::Write Caught Exception Code: {0}", hr);
            if (onError != null)
                onError(ex);
        }
    }

    public static bool HasSavedGame(string path)
    {
        var contexts    = Contexts.sharedInstance;
        var features    = contexts.framework.features.value;
        if ((features & Features.SavedGame) != Features.SavedGame)
        {
            return false;
        }

        var fileSystem = contexts.framework.fileSystemService.value;
        return fileSystem.Exists(path);
    }

    public static SavedGame Load(string path)
    {
        Debug.Log("[GA_DEBUG]:SavedGame.Load(path="+path+") called");

        var contexts    = Contexts.sharedInstance;
        var features    = contexts.framework.features.value;
        if ((features & Features.SavedGame) != Features.SavedGame)
        {
            return new SavedGame(path);
        }

        var fileSystem  = contexts.framework.fileSystemService.value;
        // There is no try here, so a read or format failure propagates to the caller. The result
        // is a SavedGame, not this class.
        return (SavedGame)fileSystem.Deserialize<SavedGame>(path);
    }
}
