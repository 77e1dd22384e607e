/*
 * Turns an animation event into a relay dispatch that TitleScene listens for.
 */
using UnityEngine;
using Sigtrap.Relays;

public class TitleSceneCanvasAnimator : MonoBehaviour
{
    public Relay OnMenuBecameVisible = new Relay();

    private void AnimationEvent_OnMenuBecameVisible()
    {
        OnMenuBecameVisible.Dispatch();
    }
}
