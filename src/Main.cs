/*
 * Runs at startup through Unity's RuntimeInitializeOnLoadMethod. It first builds the file system
 * service for the current platform and registers it in the shared framework context, then
 * instantiates the Rewired input manager prefab and keeps it across scene loads. Each public
 * initializer is guarded by its own static flag, so a later direct call does nothing. Every file
 * system implementation is built with a CQ2Serializer and initialized with the base path before
 * being returned.
 */
using Gardaro.Framework.FileSystem;
using UnityEngine;

public static class Main
{
    public static bool IsInputSystemInitialized;
    public static bool IsFileSystemInitialized;

    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        InitializeFileSystemService();
        InitializeInputManager();
        InitializeCloudFileSystem();
    }

    public static void InitializeInputManager()
    {
        // The flag is set before the prefab is loaded, so a second call returns at once even if
        // the first is still running this method.
        if (Main.IsInputSystemInitialized) return;
        Main.IsInputSystemInitialized = true;

        Object.DontDestroyOnLoad(Object.Instantiate(Resources.Load("Rewired Input Manager")));
    }

    public static void InitializeFileSystemService()
    {
        if (Main.IsFileSystemInitialized) return;
        Main.IsFileSystemInitialized = true;

        IFileSystem fileSystem = GetFileSystemService(Constants.Paths.BasePath);
        Contexts.sharedInstance.framework.SetFileSystemService(fileSystem);
    }

    static void InitializeCloudFileSystem()
    {
    }

    static IFileSystem GetFileSystemService(string basePath)
    {
        IFileSystem result = null;
        switch (ScriptingUtils.GetPlatform())
        {
            case Platform.Windows:
            case Platform.MacOS:
                result = new StandaloneFileSystem(new CQ2Serializer());
                break;
            case Platform.Android:
                result = new AndroidFileSystem(new CQ2Serializer());
                break;
            case Platform.iOS:
                result = new iOSFileSystem(new CQ2Serializer());
                break;
            case Platform.Switch:
                result = new NXFileSystem(new CQ2Serializer());
                break;
            case Platform.PS4:
                result = new PS4FileSystem(new CQ2Serializer());
                break;
            case Platform.tvOS:
                result = new tvOSFileSystem(new CQ2Serializer());
                break;
            case Platform.XboxOne:
                result = new XboxFileSystem(new CQ2Serializer());
                break;
            // Unlisted platforms fall back to a no-op implementation after logging a warning, so
            // the caller always gets a service instance to register.
            default:
                Debug.LogWarningFormat("RuntimePlatform {0} has no fileSystem implementation!", Application.platform);
                result = new NoOpFileSystem(new CQ2Serializer());
                break;
        }

        // Initialize runs on whichever implementation was picked, including the no-op fallback.
        result.Initialize(basePath);
        return result;
    }
}
