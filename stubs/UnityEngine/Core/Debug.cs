// Stand-in for the Unity engine (headless): Debug and the logger, writing to standard output.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public enum StackTraceLogType
    {
        None = 0,
        ScriptOnly = 1,
        Full = 2,
    }

    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public interface ILogger : ILogHandler
    {
        bool logEnabled { get; set; }
        void Log(LogType logType, object message);
    }

    /// <summary>Writes to standard output and, as the player does, to Application.consoleLogPath.</summary>
    internal sealed class ConsoleLogger : ILogger
    {
        StreamWriter logFile;
        bool logFileOpened;

        public bool logEnabled { get; set; } = true;

        public void Log(LogType logType, object message) => Write(logType, message?.ToString() ?? "Null", null);

        public void LogFormat(LogType logType, Object context, string format, params object[] args) =>
            Write(logType, string.Format(format, args), null);

        public void LogException(Exception exception, Object context) =>
            Write(LogType.Exception, $"{exception.GetType().Name}: {exception.Message}", exception.StackTrace);

        internal void Write(LogType logType, string message, string stackTrace)
        {
            if (!logEnabled) return;
            string prefix = logType switch {
                LogType.Warning => "Warning: ",
                LogType.Error => "Error: ",
                LogType.Assert => "Assert: ",
                LogType.Exception => "Exception: ",
                _ => "",
            };
            Console.Out.WriteLine(prefix + message);
            if (logType == LogType.Exception && stackTrace != null) Console.Out.WriteLine(stackTrace);
            if (!logFileOpened) {
                logFileOpened = true;
                try {
                    var stream = new FileStream(Application.consoleLogPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    logFile = new StreamWriter(stream) { AutoFlush = true };
                } catch (IOException) {
                } catch (UnauthorizedAccessException) {
                }
            }
            logFile?.WriteLine(prefix + message);
            Application.RaiseLog(message, stackTrace ?? "", logType);
        }
    }

    public class Debug
    {
        static readonly ConsoleLogger logger = new ConsoleLogger();

        public static ILogger unityLogger => logger;

        /// <summary>A release player, unless the host launches a development build.</summary>
        public static bool isDebugBuild { get; internal set; }

        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) => logger.Log(LogType.Log, message);
        /// <summary>
        /// The context argument is dropped here and in the other overloads that take one, so no
        /// object is linked to the message, while Unity passes the context on to its logger.
        /// </summary>
        public static void Log(object message, Object context) => logger.Log(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => logger.LogFormat(LogType.Log, null, format, args);
        public static void LogFormat(Object context, string format, params object[] args) => logger.LogFormat(LogType.Log, context, format, args);
        public static void LogWarning(object message) => logger.Log(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => logger.Log(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => logger.LogFormat(LogType.Warning, null, format, args);
        public static void LogWarningFormat(Object context, string format, params object[] args) => logger.LogFormat(LogType.Warning, context, format, args);
        public static void LogError(object message) => logger.Log(LogType.Error, message);
        public static void LogError(object message, Object context) => logger.Log(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => logger.LogFormat(LogType.Error, null, format, args);
        public static void LogErrorFormat(Object context, string format, params object[] args) => logger.LogFormat(LogType.Error, context, format, args);
        public static void LogException(Exception exception) => logger.LogException(exception, null);
        public static void LogException(Exception exception, Object context) => logger.LogException(exception, context);

        public static void LogAssertion(object message) => logger.Log(LogType.Assert, message);

        /// <summary>
        /// The DrawLine and DrawRay bodies are empty, so nothing is drawn, while Unity draws these
        /// lines in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }

        /// <summary>
        /// Empty in this stub, unlike Unity, which pauses the editor here.
        /// </summary>
        public static void Break() { }
        public static void DebugBreak() { }
        public static void ClearDeveloperConsole() { }
    }
}
