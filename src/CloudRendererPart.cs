/*
 * Wraps one sprite renderer of a cloud, forwarding alpha changes and raising a parameterless event
 * when it becomes visible or invisible; listeners read isVisible to learn which.
 */
using UnityEngine;

public class CloudRendererPart : MonoBehaviour
{
    [SerializeField] private SpriteRenderer sr;

    public Sigtrap.Relays.Relay OnVisibilityChanged = new Sigtrap.Relays.Relay();
    public bool isVisible {
        get {
            return sr.isVisible;
        }
    }

    public void SetAlpha(float alpha)
    {
        sr.SetAlpha(alpha);
    }

    void OnBecameVisible()
    {
        OnVisibilityChanged.Dispatch();
    }

    void OnBecameInvisible()
    {
        OnVisibilityChanged.Dispatch();
    }

    void OnValidate()
    {
        // Fills the renderer from the same object whenever the component is edited in the
        // inspector.
        sr = GetComponent<SpriteRenderer>();
    }
}
