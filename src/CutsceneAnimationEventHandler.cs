/*
 * Forwards cutscene animation callbacks to C# events; the null-conditional invoke does nothing
 * when no one has subscribed.
 */
using UnityEngine;

public class CutsceneAnimationEventHandler : BaseAnimationEventHandler
{
    public event System.Action OnCutsceneEnd;
    public event System.Action OnStopBGM;

    void AnimationEvent_OnCutsceneEnd()
    {
        OnCutsceneEnd?.Invoke();
    }

    void AnimationEvent_StopBGM()
    {
        OnStopBGM?.Invoke();
    }
}
