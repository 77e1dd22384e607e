using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// On-screen console of the test scenes: shows the logged lines in its output text (also written to
/// the log); a line submitted in its input field raises OnInputFieldSubmit.
/// </summary>
public class GUIDebugConsole : MonoBehaviour
{
    public class SubmitEvent : UnityEvent<string> { }

    public SubmitEvent OnInputFieldSubmit = new SubmitEvent();

    [SerializeField] TMP_InputField inputField;
    [SerializeField] TextMeshProUGUI outputText;

    readonly StringBuilder output = new StringBuilder();

    void Awake()
    {
        inputField.onSubmit.AddListener(line => OnInputFieldSubmit.Invoke(line));
    }

    public void Log(string message)
    {
        output.AppendLine(message);
        outputText.text = output.ToString();
        Debug.Log(message);
    }

    public void LogFormat(string format, params object[] args)
    {
        Log(string.Format(format, args));
    }

    public void ClearOutput()
    {
        output.Length = 0;
        outputText.text = string.Empty;
    }
}
