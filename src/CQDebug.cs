/// <summary>
/// The game's log calls for code that names it (through a Debug alias); writes through Debug.
/// </summary>
public static class CQDebug
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogFormat(string format, params object[] args)
    {
        Debug.LogFormat(format, args);
    }

    public static void LogWarningFormat(string format, params object[] args)
    {
        Debug.LogWarningFormat(format, args);
    }
}
