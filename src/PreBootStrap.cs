/*
 * Awake sets how much stack trace each log type records (none for logs, scripts only for warnings,
 * full for errors), then activates the splash scene object and deactivates its own.
 */
using UnityEngine;
using GameStates.Data;
using QuestSystem.Data;

public class PreBootStrap : MonoBehaviour
{
    [HideInInspector]
    public GameObject bootStrap;
    public GameObject splashScene;

    void Awake()
    {
        Application.SetStackTraceLogType (LogType.Log, StackTraceLogType.None);
        Application.SetStackTraceLogType(LogType.Warning, StackTraceLogType.ScriptOnly);
        Application.SetStackTraceLogType(LogType.Error, StackTraceLogType.Full);

        BootstrapStart();
    }

    private void BootstrapStart()
    {
        splashScene.SetActive(true);
        gameObject.SetActive(false);
    }
}
