using System.Text;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// On-screen console of the test scenes: keeps the logged lines (also written to the log);
/// OnInputFieldSubmit carries the command lines typed into it.
/// </summary>
public class GUIDebugConsole : MonoBehaviour
{
    public class SubmitEvent : UnityEvent<string> { }

    public SubmitEvent OnInputFieldSubmit = new SubmitEvent();

    readonly StringBuilder output = new StringBuilder();

    public void Log(string message)
    {
        output.AppendLine(message);
        Debug.Log(message);
    }

    public void LogFormat(string format, params object[] args)
    {
        Log(string.Format(format, args));
    }

    public void ClearOutput()
    {
        output.Length = 0;
    }
}
