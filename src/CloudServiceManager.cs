using Gardaro.FileSystem;
using Gardaro.NativePlugins;
using System.Collections.Generic;
using UnityEngine;
using Gardaro.Framework.FileSystem;
using System;
using Entitas;

#if ENABLE_LOGGING
#endif

[Serializable]
public class CloudSavedGame
{
	public string name;
	public string data;

	public SavedGame GetSavedGame()
	{
		if (data != null)
			return SerializationUtils.Deserialize<SavedGame>(Convert.FromBase64String(data));
		else
			return null;
	}
}

public class CloudServiceManager : SingletonMonoBehaviour<CloudServiceManager>
{
    [SerializeField] private ReconciliationPrompt reconciliationPanel = default;
    private const int NumberOfSaveSlots = 6;
    private List<string> saveGamePaths = new List<string>(NumberOfSaveSlots)
    {
        Constants.Paths.SavedGame1,
        Constants.Paths.SavedGame2,
        Constants.Paths.SavedGame3,
        Constants.Paths.SavedGame4,
        Constants.Paths.SavedGame5,
        Constants.Paths.SavedGame6
    };

	private List<SavedGame> localSavedGames
	{
		get
		{
			return SavedGameHelper.localSavedGames;
		}
	}
	private List<SavedGame> cloudSavedGames = new List<SavedGame>() { null, null, null, null, null, null };
    private IFileSystem fs;
    private IFileSystem icfs;
    public event Action OnReconcileComplete;
    private List<int> pendingConflicts = new List<int>();
    private Action checkForConflictsDoneCallback;

    protected override void Initialize()
    {
        Debug.Log($"[CloudServiceManager] Initialize");

        fs = Contexts.sharedInstance.framework.fileSystemService.value;

        icfs = new iCloudFileSystem(new CQ2Serializer());
        icfs.Initialize("");
    }

    private void OnEnable()
    {
        CloudServices.KeyValueStoreDidInitialiseEvent += OnKeyValueStoreInitialised;
        CloudServices.KeyValueStoreDidSynchroniseEvent += OnKeyValueStoreDidSynchronise;
        CloudServices.KeyValueStoreDidChangeExternallyEvent += OnKeyValueStoreChanged;
    }

    private void OnDisable()
    {
        CloudServices.KeyValueStoreDidInitialiseEvent -= OnKeyValueStoreInitialised;
        CloudServices.KeyValueStoreDidSynchroniseEvent -= OnKeyValueStoreDidSynchronise;
        CloudServices.KeyValueStoreDidChangeExternallyEvent -= OnKeyValueStoreChanged;
    }

    private void OnKeyValueStoreInitialised(bool success)
    {
        if (success)
        {
            Debug.Log("[CloudServiceManager] initialized successfully.");
        }
        else
        {
            Debug.Log("[CloudServiceManager] initialize failed.");
        }
    }

    private void OnKeyValueStoreDidSynchronise(bool success)
    {
        if (success)
        {
            // No error occurred when synchronising with the iCloud key-value store.
            Debug.Log("[CloudServiceManager] successfully synchronised in-memory keys and values.");
        }
        else
        {
            // An error occurred when saving or synchronised with the iCloud key-value store.
            Debug.Log("[CloudServiceManager] failed to synchronise in-memory keys and values.");
        }
    }

    private void OnKeyValueStoreChanged(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys)
    {
        Debug.Log("[CloudServiceManager] Cloud key-value store has been changed.");
        Debug.Log($"[CloudServiceManager] Reason: {_reason}.");
    }

    public void FetchSavedGames()
    {
        ResetList(cloudSavedGames);
        pendingConflicts.Clear();

        var local = Contexts.sharedInstance.framework.fileSystemService.value;

        for (int i = 0; i < NumberOfSaveSlots; i++)
        {
            string path = saveGamePaths[i];
            var cloudSaveSlot = cloudSavedGames[i] = FetchCloudSavedGame(path);
            var localSaveSlot = localSavedGames[i];
            bool localPathExists = local.Exists(path);

            //If there is a cloud save that has not been downloaded to this device yet, download it
            if (cloudSaveSlot != null && !localPathExists)
            {
                Debug.LogFormat("[CloudServiceManager] file name={0} did not exist, write the file from cloud to local", path);
                SaveGameLocal(cloudSaveSlot);
                SaveGameCloud(cloudSaveSlot);
            }

            bool hasImproperKeyOrEquipment = false;

            if (cloudSaveSlot != null)
            {
                Debug.Log("Check Cloud DeadBeef");
                hasImproperKeyOrEquipment = CheckDeadBeef(cloudSaveSlot);
            }

            if (localSaveSlot != null)
            {
                Debug.Log("Check Local DeadBeef");
                hasImproperKeyOrEquipment = CheckDeadBeef(localSaveSlot);
            }

            if (hasImproperKeyOrEquipment)
            {
                pendingConflicts.Add(i);                
            }
            else
            {
                //There is a cloud and local save, but does it conflict?
                if (cloudSaveSlot != null && localSaveSlot != null && HasConflict(localSaveSlot, cloudSaveSlot))
                {
                    //conflict
                    Debug.LogFormat("[CloudServiceManager] file name={0} has conflict, adding to pending conflicts", path);
                    pendingConflicts.Add(i);
                }

                //There is a local save, but no cloud save and there should be
                if (cloudSaveSlot == null && localSaveSlot != null)
                {
                    //conflict
                    Debug.LogFormat("[CloudServiceManager] file name={0} has conflict, adding to pending conflicts", path);
                    pendingConflicts.Add(i);
                }
            }
        }
    }

    private SavedGame FetchCloudSavedGame(string name)
    {
        if(icfs.Exists(name))
		{
            return icfs.Deserialize<CloudSavedGame>(name).GetSavedGame();
        }

        string path = CreateKVSKey(name);
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogFormat("[CloudServiceManager] FetchSavedGame CreateKVSKey has invalid, will not fetch. value was={0}", path);
            return null;
        }

        Debug.LogFormat("[CloudServiceManager] FetchSavedGame path={0}", path);
        if (icfs.Exists(path))
        {
            return icfs.Deserialize<CloudSavedGame>(path).GetSavedGame();
        }
        else
        {
            return null;
        }
    }

    private SavedGame FetchLocalSavedGame(string path)
    {
        if (fs.Exists(path))
            return fs.Deserialize<SavedGame>(path);
        else
            return null;
    }

    public void SaveGameCloud(SavedGame savedGame)
    {
        var path = savedGame.path;

        Debug.LogFormat("[CloudServiceManager] SaveGame path={0}", path);
        CloudSavedGame saveGame = new CloudSavedGame()
        {
            name = savedGame.path,
            data = Convert.ToBase64String(SerializationUtils.Serialize(savedGame))
        };
        icfs.Serialize(path, saveGame);
    }

    private void SaveGameLocal(SavedGame savedGame)
    {
        try
        {
            fs.Serialize(savedGame.path, savedGame);
        }
        catch (Exception ex)
        {
            int hr = System.Runtime.InteropServices.Marshal.GetHRForException(ex);
            Debug.LogWarningFormat("CloudServiceManager::SaveGameLocal Caught Exception Code: {0}", hr);
        }
        finally
        {
            int index = Array.IndexOf(SavedGameHelper.savedGamePaths, savedGame.path);
            SavedGameHelper.localSavedGames[index] = savedGame;
        }
    }

    public void DeleteSavedGame(string path)
    {
        Debug.LogFormat("[CloudServiceManager] DeleteSavedGame path={0}", path);
        icfs.Delete(path);
    }

    public string CreateKVSKey(string filename)
    {
        string id = GameServiceManager.Instance.GetTeamPlayerID();

        if (string.IsNullOrEmpty(id))
            return null;

        string key = String.Format("{0}/{1}", AppleNativePlugin.SharedManager<AppleNativePlugin.GameKit.GameKitManager>.Instance.IsAuthenticated() ? id : LocalizationHelper.Translate("Script/UNKNOWN"), filename);
        return key;
    }

    public void CheckForConflicts(Action done)
    {
        Debug.Log("CheckForConflicts");
        checkForConflictsDoneCallback = done;

        if (pendingConflicts.Count > 0)
        {
            StartReconciliation();
        }
        else
        {
            CheckForConflictsDone();
        }
    }

    private void CheckForConflictsDone()
    {
        checkForConflictsDoneCallback();
        checkForConflictsDoneCallback = null;
    }

    private void StartReconciliation()
    {
        Contexts.sharedInstance.input.ShowCursor();

        if (pendingConflicts.Count > 0)
        {
            int index = pendingConflicts[0];
            pendingConflicts.RemoveAt(0);

            var cloud = cloudSavedGames[index];
            var local = localSavedGames[index];

            reconciliationPanel.SetData(saveGamePaths[index], cloud, local);
            reconciliationPanel.Show(reconciliationPanel_OnShowComplete);
        }
    }

    private void reconciliationPanel_OnShowComplete()
    {
        reconciliationPanel.OnSaveFileChosen.AddListener((path, chosenSavedGame) =>
        {
            if (chosenSavedGame != null)
            {
                SaveGameLocal(chosenSavedGame);
                SaveGameCloud(chosenSavedGame);
            }
            else
            {
                Contexts.sharedInstance.framework.fileSystemService.value.Delete(path);
                int index = Array.IndexOf(SavedGameHelper.savedGamePaths, path);
                SavedGameHelper.localSavedGames[index] = null;
            }

            reconciliationPanel.OnSaveFileChosen.RemoveAll(true, true);
            Contexts.sharedInstance.input.HideCursor();
            reconciliationPanel.Hide(reconciliationPanel_OnHideComplete);

            if (OnReconcileComplete != null)
                OnReconcileComplete();
        });
    }

    private bool CheckDeadBeef(SavedGame saved)
    {
        foreach (var eq in saved.equipmentObtained)
        {
            if (eq.itemData.Guid == "DEADBEEF")
            {
                saved.metadata.version = SaveFileVersion.ERROR;
                return true;
            }
        }

        foreach (var eq in saved.keysObtained)
        {
            Debug.Log(eq.Guid);
            if (eq.Guid == "DEADBEEF")
            {
                saved.metadata.version = SaveFileVersion.ERROR;
                return true;
            }
        }

        return false;
    }

    private void reconciliationPanel_OnHideComplete()
    {
        CheckForConflicts(checkForConflictsDoneCallback);
    }

    private bool HasConflict(SavedGame local, SavedGame cloud)
    {
        return !local.metadata.modificationDate.Equals(cloud.metadata.modificationDate);
    }

    private void ResetList(List<SavedGame> list)
    {
        for (int i = 0; i < NumberOfSaveSlots; i++)
        {
            list[i] = null;
        }
    }
}
