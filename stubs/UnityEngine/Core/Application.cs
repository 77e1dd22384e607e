// Stand-in for the Unity engine (headless): Application, Screen, Cursor, QualitySettings, SystemInfo, Social.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        PS4 = 25,
        XboxOne = 27,
        tvOS = 31,
        Switch = 32,
    }

    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        const string CompanyName = "DefaultCompany";
        const string ProductName = "Game";

        /// <summary>A Windows player: the game's standalone file system is used.</summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;

        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static bool isConsolePlatform => false;
        public static string companyName => CompanyName;
        public static string productName => ProductName;
        public static string version => "1.0";
        public static string unityVersion => "2020.3.0f1";
        public static string identifier => "com." + CompanyName + "." + ProductName;

        /// <summary>Stable across runs: (XDG data home, ~/.local/share)/DefaultCompany/Game.</summary>
        public static string persistentDataPath {
            get {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                    Environment.SpecialFolderOption.Create), CompanyName, ProductName);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath {
            get {
                string path = Path.Combine(Path.GetTempPath(), CompanyName, ProductName);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string consoleLogPath => Path.Combine(persistentDataPath, "Player.log");

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        /// <summary>Set by Quit; the host stops its frame loop on it.</summary>
        internal static bool quitRequested;

        /// <summary>A handler that throws is reported on standard output, not logged again.</summary>
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived == null) return;
            foreach (LogCallback handler in logMessageReceived.GetInvocationList()) {
                try {
                    handler(condition, stackTrace, type);
                } catch (Exception e) {
                    Console.Out.WriteLine("Exception in a log handler: " + e);
                }
            }
        }

        /// <summary>
        /// Has no effect here; in Unity it changes which log types carry stack traces.
        /// </summary>
        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType) { }

        public static void Quit() => Quit(0);

        /// <summary>
        /// The exit code is ignored and the process is not ended here. Quitting only sets the flag,
        /// raises quitting and saves the prefs, once.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (quitRequested) return;
            quitRequested = true;
            EngineLoop.Quit();
            quitting?.Invoke();
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Only logs the URL; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3,
    }

    /// <summary>A 1920x1080 display at 96 dpi.</summary>
    public sealed class Screen
    {
        static int m_Width = 1920;
        static int m_Height = 1080;

        public static int width => m_Width;
        public static int height => m_Height;
        public static float dpi => 96f;
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Rect safeArea => new Rect(0f, 0f, m_Width, m_Height);

        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080, refreshRate = 60 };

        public static Resolution[] resolutions => new[] {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };

        /// <summary>
        /// The new size shows at once here. Unity applies a resolution switch only when the current
        /// frame is finished, and fullScreenMode is left unchanged.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            m_Width = width;
            m_Height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2,
    }

    public class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public sealed class QualitySettings : Object
    {
        public static int vSyncCount { get; set; } = 1;
        public static int maxQueuedFrames { get; set; } = 2;
    }

    public sealed class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        /// <summary>
        /// A fixed value, the same on every machine, unlike Unity's per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier => "headless";
        public static string operatingSystem => Environment.OSVersion.ToString();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    /// <summary>No sign-in service: authentication fails.</summary>
    internal sealed class LocalUser : ILocalUser
    {
        public string userName => "";
        public string id => "";
        public bool authenticated => false;
        public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly SocialPlatforms.ILocalUser user = new SocialPlatforms.LocalUser();

        public static SocialPlatforms.ILocalUser localUser => user;
    }
}
