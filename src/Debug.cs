/*
 * Sits in the global namespace under the same name as UnityEngine.Debug and forwards each call to
 * Unity. The message-logging methods prefix a UTC timestamp and carry a conditional attribute, so
 * calls to them are removed at compile time unless ENABLE_LOGGING is defined. The logEnabled
 * setter keeps a private flag and Unity's logger switch in step. The drawing helpers substitute
 * white for a missing color; the remaining members pass straight through.
 */
using System;
using Rewired;
using UnityEngine;

public static class Debug
{
    /// <summary>
    /// Starts true and only the setter changes it, so the getter does not read Unity's logger flag
    /// back.
    /// </summary>
    static bool _logEnabled = true;

    public static bool logEnabled
    {
        get { return _logEnabled; }
        set
        {
            _logEnabled = value;
            UnityEngine.Debug.unityLogger.logEnabled = _logEnabled;
        }
    }

	/// <summary>
	/// UTC time in 24-hour form with invariant culture, so the text does not vary by locale;
	/// 9:05:03 PM gives "[21:05:03] " with a trailing space.
	/// </summary>
	private static string getTimestamp()
	{
        return DateTime.UtcNow.ToString("[HH:mm:ss] ", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Because of this attribute, arguments at a call site are not even evaluated when
    /// ENABLE_LOGGING is undefined.
    /// </summary>
    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
	public static void Log (object obj, UnityEngine.Object context = null) 
	{
        // A null context selects the Unity overload that takes none.
        if (context == null)
        {
            // String concatenation turns a null obj into an empty string, leaving only the
            // timestamp.
            UnityEngine.Debug.Log(getTimestamp() + obj);
            return;
        }
        UnityEngine.Debug.Log(getTimestamp() + obj, context);
    }

    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
    public static void LogFormat(UnityEngine.Object context, string format, params object[] args)
    {
        // The timestamp is joined to the format string itself, and since it holds no braces, the
        // argument placeholders still line up.
        UnityEngine.Debug.LogFormat(context, getTimestamp() + format, args);
    }

    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
    public static void LogFormat(string format, params object[] args)
    {
        UnityEngine.Debug.LogFormat(getTimestamp() + format, args);
    }

    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
    public static void LogError(object obj, UnityEngine.Object context = null)
    {
        if (context == null)
        {
            UnityEngine.Debug.LogError(getTimestamp() + obj);
            return;
        }
        UnityEngine.Debug.LogError(getTimestamp() + obj, context);
    }

    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
    public static void LogErrorFormat(UnityEngine.Object context, string format, params object[] args)
    {
        UnityEngine.Debug.LogErrorFormat(context, getTimestamp() + format, args);
    }

    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
    public static void LogErrorFormat(string format, params object[] args)
    {
        UnityEngine.Debug.LogErrorFormat(getTimestamp() + format, args);
    }

    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
    public static void LogWarning(object obj, UnityEngine.Object context = null)
    {
        if (context == null)
        {
            UnityEngine.Debug.LogWarning(getTimestamp() + obj);
            return;
        }
        UnityEngine.Debug.LogWarning(getTimestamp() + obj, context);
    }

    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
    public static void LogWarningFormat(UnityEngine.Object context, string format, params object[] args)
    {
        UnityEngine.Debug.LogWarningFormat(context, getTimestamp() + format, args);
    }

    [System.Diagnostics.Conditional("ENABLE_LOGGING")]
    public static void LogWarningFormat(string format, params object[] args)
    {
        UnityEngine.Debug.LogWarningFormat(getTimestamp() + format, args);
    }

    public static void Assert(bool condition)
    {

    }

    public static void Assert(bool condition, string message, UnityEngine.Object context)
    {
    }

    /// <summary>
    /// Not conditional, so exceptions are logged even without ENABLE_LOGGING, and they get no
    /// timestamp.
    /// </summary>
    public static void LogException(Exception exception, UnityEngine.Object context = null)
    {
        UnityEngine.Debug.LogException(exception, context);
    }

    /// <summary>
    /// Reads and writes Unity's flag directly, keeping no local copy, unlike logEnabled.
    /// </summary>
    public static bool developerConsoleVisible
    {
        get
        {
            return UnityEngine.Debug.developerConsoleVisible;
        }
        set
        {
            UnityEngine.Debug.developerConsoleVisible = value;
        }
    }

    public static bool isDebugBuild
    {
        get
        {
            return UnityEngine.Debug.isDebugBuild;
        }
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color? color = null, float duration = 0, bool depthTest = true)
    {
        // DrawLine(a, b) with no color draws white; a duration of 0 shows the line for one frame.
        Color c = color != null ? (Color) color : Color.white;
        UnityEngine.Debug.DrawLine(start, end, c, duration, depthTest);
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color? color = null, float duration = 0, bool depthTest = true)
    {
        Color c = color != null ? (Color)color : Color.white;
        UnityEngine.Debug.DrawRay(start, dir, c, duration, depthTest);
    }

    public static void Break()
    {
        UnityEngine.Debug.Break();
    }

    public static void DebugBreak()
    {
        UnityEngine.Debug.DebugBreak();
    }

    public static void ClearDeveloperConsole()
    {
        UnityEngine.Debug.ClearDeveloperConsole();
    }
}
