/*
 * Debug console for testing cloud key-value storage, cloud saved-game files, GZip compression and
 * platform sign-in. Awake binds the console's submit event to ProcessCommandLine, which splits
 * each line into a lower-cased command word and argument text. It checks the word against
 * commandList and calls the handler at the same index in commandHandlers. Start initialises and
 * synchronises the key-value store, and OnEnable and OnDisable attach and detach its events, whose
 * handlers mostly log results. File commands read local saves through a standalone file system and
 * write or read cloud copies through an iCloud file system.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class iCloudTest : MonoBehaviour
{
    private delegate void CommandHandler(string args);

    [SerializeField]
    private int testSetToRun;
    [SerializeField]
    private GUIDebugConsole console;
    /// <summary>
    /// Order must match commandHandlers in Awake exactly, since a command's position in this list
    /// selects its handler; a new command needs both entries at the same index.
    /// </summary>
    private readonly List<string> commandList = new List<string>()
    {
        "help",
        "set",
        "get",
        "remove",
        "sync",
        "test",
        "ping",
        "dump",
        "removeall",
        "fetch",
        "save",
        "delete",
        "login",
        "compress",
        "cloud",
        "kvs"
    };

    /// <summary>
    /// Built in Awake; the delegate at index i handles commandList[i].
    /// </summary>
    private CommandHandler[] commandHandlers;

    /// <summary>
    /// Keys and values used by the scripted test and by the external-change handler; the conflict
    /// value is the local side compared against the cloud value.
    /// </summary>
    private static string kTestKey = "TestKey";
    private static string kTestValue = "TestValue";
    private static string kTestKeyForConflict = "TestKey_Conflict";
    private static long kTestValueForConflict = 1L;
    private static string kTestKeyForChange = "TestKey_Change";
    private static double kTestValueForChange = 36d;

    /// <summary>
    /// fs reads and writes local files; icfs serializes, deserializes and deletes CloudSavedGame
    /// entries by name for the Save, Fetch and Delete commands.
    /// </summary>
    private Gardaro.Framework.FileSystem.IFileSystem fs = new Gardaro.Framework.FileSystem.StandaloneFileSystem(new CQ2Serializer());
    private Gardaro.Framework.FileSystem.iCloudFileSystem icfs = new Gardaro.Framework.FileSystem.iCloudFileSystem(new CQ2Serializer());

    void Awake()
    {
        console.ClearOutput();
        console.Log("iCloudTest initialized");
        console.OnInputFieldSubmit.AddListener(OnInputFieldSubmit);
        commandHandlers = new CommandHandler[]
        {
            new CommandHandler(RunCommand_Help),
            new CommandHandler(RunCommand_Set),
            new CommandHandler(RunCommand_Get),
            new CommandHandler(RunCommand_Remove),
            new CommandHandler(RunCommand_Sync),
            new CommandHandler(RunCommand_Test),
            new CommandHandler(RunCommand_Ping),
            new CommandHandler(RunCommand_Dump),
            new CommandHandler(RunCommand_RemoveAll),
            new CommandHandler(RunCommand_Fetch),
            new CommandHandler(RunCommand_Save),
            new CommandHandler(RunCommand_Delete),
            new CommandHandler(RunCommand_Login),
            new CommandHandler(RunCommand_Compression),
            new CommandHandler(RunCommand_Cloud),
            new CommandHandler(RunCommand_KVS)
        };
    }

    /// <summary>
    /// Runs after Awake and OnEnable, so the handlers and store events are already hooked up when
    /// the initialise and synchronise results arrive.
    /// </summary>
    void Start()
    {
        NativePluginsRegistry.CloudServices.Initialise();
        NativePluginsRegistry.CloudServices.Synchronise();
    }

    private void OnEnable()
    {
        console.Log("iCloudTest enabled, registering listeners...");
        Gardaro.NativePlugins.CloudServices.KeyValueStoreDidInitialiseEvent += OnKeyValueStoreInitialised;
        Gardaro.NativePlugins.CloudServices.KeyValueStoreDidSynchroniseEvent += OnKeyValueStoreDidSynchronise;
        Gardaro.NativePlugins.CloudServices.KeyValueStoreDidChangeExternallyEvent += OnKeyValueStoreChanged;
    }

    private void OnDisable()
    {
        console.Log("iCloudTest disabled, unregistering listeners...");
        Gardaro.NativePlugins.CloudServices.KeyValueStoreDidInitialiseEvent -= OnKeyValueStoreInitialised;
        Gardaro.NativePlugins.CloudServices.KeyValueStoreDidSynchroniseEvent -= OnKeyValueStoreDidSynchronise;
        Gardaro.NativePlugins.CloudServices.KeyValueStoreDidChangeExternallyEvent -= OnKeyValueStoreChanged;
    }

    private void OnInputFieldSubmit(string obj)
    {
        ProcessCommandLine(obj);
    }

    /// <summary>
    /// Runs a fixed sequence on TestKey: initialise, synchronise, get, set, get, remove, get, so
    /// the three reads can be compared before setting, after setting and after removal.
    /// </summary>
    private void RunCommand_Test(string args)
    {
        RunInitializeTest();
        RunSynchronizeTest();
        RunGetTest();
        RunSetTest();
        RunGetTest();
        RunRemoveTest();
        RunGetTest();
    }

    private void RunCommand_Ping(string args)
    {
        console.LogFormat("Network IsConnected={0}", NativePluginsRegistry.NetworkConnectivity.IsConnected);
    }

    private void RunInitializeTest()
    {
        console.Log("Initialize");
        NativePluginsRegistry.CloudServices.Initialise();
    }

    private void RunSynchronizeTest()
    {
        console.Log("Synchronise");
        NativePluginsRegistry.CloudServices.Synchronise();
    }

    private void RunGetTest()
    {
        string value = NativePluginsRegistry.CloudServices.GetString(kTestKey);
        console.LogFormat("Get key: {0}, returned value: {1}",
            kTestKey,
            value);
    }

    private void RunSetTest()
    {
        console.LogFormat("Set key: {0}, value: {1}",
            kTestKey,
            kTestValue);
        NativePluginsRegistry.CloudServices.SetString(kTestKey, kTestValue);
    }

    private void RunRemoveTest()
    {
        console.LogFormat("Remove key: {0}",
            kTestKey);
        NativePluginsRegistry.CloudServices.RemoveKey(kTestKey);
    }

    void OnKeyValueStoreInitialised(bool success)
    {
        if(success)
        {
            console.Log("CloudServices initialized.");
        }
        else
        {
            console.Log("CloudServices initialize failed.");
        }
    }

    void OnKeyValueStoreDidSynchronise(bool success)
    {
        if (success)
        {
            console.Log("Successfully synchronised in-memory keys and values.");
        }
        else
        {
            console.Log("Failed to synchronise in-memory keys and values.");
        }
    }

    void OnKeyValueStoreChanged(Gardaro.NativePlugins.eCloudDataStoreValueChangeReason _reason, string[] _changedKeys)
    {
        console.Log("Cloud key-value store has been changed.");
        console.Log(string.Format("Reason: {0}.", _reason));

        // The changed-key array may be null, in which case only the reason is logged.
        if (_changedKeys != null)
        {
            console.Log(string.Format("Total keys changed: {0}.", _changedKeys.Length));
            console.Log(string.Format("Pick a value from old and new and set the value to cloud for resolving conflict."));

            for (int i = 0; i < _changedKeys.Length; i++)
            {
                // Example: if the cloud holds 5 and the local value is 1, then 5 is kept and
                // written back; if the cloud holds 0, then 1 is written.
                if(_changedKeys[i].Equals(kTestKeyForConflict))
                {
                    long newValue = NativePluginsRegistry.CloudServices.GetLong(_changedKeys[i]);

                    console.Log(string.Format("New value for key: {0} is {1}. Old value is {2}",
                        _changedKeys[i],
                        newValue,
                        kTestValueForConflict));

                    // Example: pick bigger value.
                    long pickedValue = newValue > kTestValueForConflict ? newValue : kTestValueForConflict;

                    NativePluginsRegistry.CloudServices.SetLong(_changedKeys[i], pickedValue);
                    console.Log(string.Format("Picking bigger value {0} and setting to cloud.", pickedValue));
                }
                else if(_changedKeys[i].Equals(kTestKeyForChange))
                {
                    console.Log(string.Format("New value for key: {0} is {1}", _changedKeys[i], NativePluginsRegistry.CloudServices.GetDouble(_changedKeys[i])));
                }
            }
        }
    }

    private void ProcessCommandLine(string input)
    {
        // Example: "Set foo bar" has its first space at 3, giving command "set" and args "foo bar"
        // (start 4, length 11 - 1 - 3 = 7). With no space, or a space at index 0, the whole line
        // becomes the command and args is empty.
        int firstSpace = input.IndexOf(' ');
        string command = (firstSpace > 0) ? input.Substring(0, firstSpace) : input;
        command = command.ToLower();
        string args = (firstSpace > 0) ? input.Substring(firstSpace+1, input.Length-1-firstSpace) : string.Empty;

        // IsValidCommand ignores case and the command is already lower-cased, so IndexOf below
        // finds the same entry the check matched.
        if (IsValidCommand(command))
        {
            console.Log(input);
            commandHandlers[commandList.IndexOf(command)].Invoke(args);
        }
        else
        {
            console.Log("Invalid input.");
            DisplayCommandList();
        }
    }

    private void RunCommand_Help(string args)
    {
        DisplayCommandList();
    }

    private void RunCommand_Set(string args)
    {
        // Args must hold a key and a value separated by a space; the key ends at the first space,
        // and everything after it, spaces included, is the value.
        int firstSpace = args.IndexOf(' ');
        string key = args.Substring(0, firstSpace);
        string value = args.Substring(firstSpace+1, args.Length-1-firstSpace);
        NativePluginsRegistry.CloudServices.SetString(key, value);
        console.LogFormat("SetString Key {0}, Value {1}", key, value);
    }

    private void RunCommand_Get(string args)
    {
        string value = NativePluginsRegistry.CloudServices.GetString(args);
        console.LogFormat("GetString Key {0}, Returned Value {1}", args, value);
    }

    private void RunCommand_Remove(string args)
    {
        NativePluginsRegistry.CloudServices.RemoveKey(args);
        console.LogFormat("RemoveKey Key {0}", args);
    }

    private void RunCommand_Sync(string args)
    {
        NativePluginsRegistry.CloudServices.Synchronise();
        console.Log("Synchronise");
    }

    private void RunCommand_Dump(string args)
    {
        NativePluginsRegistry.CloudServices.Dump();
    }

    private void RunCommand_RemoveAll(string args)
    {
        NativePluginsRegistry.CloudServices.RemoveAllKeys();
    }

    private void RunCommand_Fetch(string args)
    {
        // Args names the cloud entry; its data field holds the save as Base64 text, as written by
        // RunCommand_Save, so it is decoded before SavedGame deserialization.
        CloudSavedGame savedGame = icfs.Deserialize<CloudSavedGame>(args);
        console.Log("Fetch deserializing game data...");
        byte[] bytes = System.Convert.FromBase64String(savedGame.data);
        SavedGame gameData = SerializationUtils.Deserialize<SavedGame>(bytes);
        console.LogFormat("GameData\nlevel={0}\nexp={1}\ngold={2}",
            gameData.level,
            gameData.exp,
            gameData.gold);
    }

    private void RunCommand_Save(string args)
    {
        if (fs.Exists(args))
        {
            // The local file's raw bytes are Base64-encoded into the string data field, then
            // stored under the same path name.
            string encodedData = System.Convert.ToBase64String(fs.Read(args));
            CloudSavedGame savedGame = new CloudSavedGame()
            {
                name = args,
                data = encodedData
            };
            icfs.Serialize(args, savedGame);
            SavedGame gameData = savedGame.GetSavedGame();
            console.LogFormat("Save to cloud\nname={0}\ndeviceName={1}\nmodificationDate={2}\ndata={3}",
                savedGame.name,
                gameData.metadata.deviceName,
                gameData.metadata.modificationDate,
                savedGame.data);
        }
        else
        {
            console.LogFormat("File does not exist path={0}", args);
        }
    }
    private void RunCommand_Delete(string args)
    {
        icfs.Delete(args);
        console.LogFormat("Deleted {0}", args);
        // Follows the delete with a store dump, the same output as the dump command.
        RunCommand_Dump(args);
    }

    private void RunCommand_Login(string args)
    {
        // Authentication completes through the callback, so the result is logged when it arrives;
        // the player ID comes from GameServiceManager.
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                console.LogFormat("User authenticated id={0} name={1}", SingletonMonoBehaviour<GameServiceManager>.Instance.GetTeamPlayerID(), Social.localUser.userName);
            }
            else
            {
                console.Log("Authentication failed.");
            }
        });
    }

    private void RunCommand_Compression(string args)
    {
        TestCompression(args);
    }

    private bool IsValidCommand(string command)
    {
        // Case-insensitive match, so "HELP" and "help" are both accepted.
        return commandList.Exists(str => string.Compare(str, command, true) == 0);
    }

    private void DisplayCommandList()
    {
        console.Log("Available commands:");
        foreach(string command in commandList)
        {
            console.Log(command);
        }
    }

    private void Compress(string path)
    {
        byte[] data = fs.Read(path);
        byte[] compressed = SerializationUtils.GZipCompress(data);
        // Writes next to the source as path.gz and leaves the original untouched; Decompress reads
        // this name.
        fs.Write(path+".gz", compressed);
    }

    private void Decompress(string path)
    {
        byte[] compressed = fs.Read(path+".gz");
        byte[] data = SerializationUtils.GZipDecompress(compressed);
        // Output goes to path.decompressed, the file that CompareHash and TestCompression read
        // back.
        fs.Write(path+".decompressed", data);
    }

    private void CompareHash(string path)
    {
        byte[] data = fs.Read(path);
        byte[] data2 = fs.Read(path+".decompressed");
        // Equal MD5 digests show the round trip reproduced the original bytes; this result goes to
        // the Unity log, not the console.
        Debug.LogFormat("file hashes match {0}", SerializationUtils.MD5(data).Equals(SerializationUtils.MD5(data2)));
    }

    private void TestCompression(string path)
    {
        // Order matters: each step reads the file the previous one wrote, so the .gz must exist
        // before decompressing and the .decompressed file must exist before comparing.
        Compress(path);
        Decompress(path);
        CompareHash(path);

        byte[] bytes = fs.Read(path+".decompressed");
        SavedGame gameData = SerializationUtils.Deserialize<SavedGame>(bytes);
        console.LogFormat("GameData\nlevel={0}\nexp={1}\ngold={2}",
            gameData.level,
            gameData.exp,
            gameData.gold);
    }

    /// <summary>
    /// Runs the whole cloud packaging in memory without writing anything: it reads the local file
    /// and Base64-wraps it in a CloudSavedGame, then serializes, compresses, decompresses and
    /// deserializes it. Finally it prints the metadata and decodes the save as Fetch does.
    /// </summary>
    private void RunCommand_Cloud(string path)
    {
        byte[] data = fs.Read(path);
        CloudSavedGame savedGame = new CloudSavedGame()
        {
            name = path,
            data = System.Convert.ToBase64String(data)
        };
        CQ2Serializer serializer = new CQ2Serializer();
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            serializer.Serialize(memoryStream, savedGame);
            data = memoryStream.ToArray();
        }
        // Compressing and then decompressing at once checks that the serialized bytes survive the
        // GZip round trip before they are deserialized again.
        data = SerializationUtils.GZipCompress(data);
        data = SerializationUtils.GZipDecompress(data);
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data))
        {
            savedGame = serializer.Deserialize<CloudSavedGame>(memoryStream);
        }
        SavedGame deviceGame = savedGame.GetSavedGame();
        console.LogFormat("CloudSavedGame\ndeviceName={0}\nmodificationDate={1}\ndata={2}",
            deviceGame.metadata.deviceName,
            deviceGame.metadata.modificationDate,
            savedGame.data);

        console.Log("Fetch deserializing game data...");
        data = System.Convert.FromBase64String(savedGame.data);
        SavedGame gameData = SerializationUtils.Deserialize<SavedGame>(data);
        console.LogFormat("SavedGame\nlevel={0}\nexp={1}\ngold={2}",
            gameData.level,
            gameData.exp,
            gameData.gold);
    }

    /// <summary>
    /// Empty handler that still fills index 15, so the kvs entry in commandList has a matching
    /// slot.
    /// </summary>
    private void RunCommand_KVS(string args)
    {
    }
}
