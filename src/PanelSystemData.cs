using DG.Tweening;
using UnityEngine;

/// <summary>
/// Timings of the GUI panels (seconds): dialog, message and saving panels, the dialog text beeps,
/// and the loading icon's pulse.
/// </summary>
public class PanelSystemData : ScriptableObject
{
    public float dialogPanelShowTime;
    public float dialogPanelHideTime;
    public float dialogBeepInterval;
    public float dialogCharsPerBeep;
    public float messagePanelShowTime;
    public float messagePanelHideTime;
    public float messagePanelDisplayTime;
    public float textDisplayEndingInputWindow;
    public float savingDisplayDuration;
    public float loadingIconUpScale;
    public float loadingIconExpansionDuration;
    public Ease loadingIconEaseType;
}
