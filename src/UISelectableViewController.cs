/*
 * Relays Unity pointer enter and exit events to whatever callbacks are registered, and offers
 * empty virtual Awake and OnEnable for subclasses to override.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the selectable UI elements: calls the added callbacks when the pointer enters or
/// leaves the element.
/// </summary>
public class UISelectableViewController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Action pointerEnterCallbacks;
    Action pointerExitCallbacks;

    public virtual void Awake()
    {
    }

    public virtual void OnEnable()
    {
    }

    public void AddPointerEnterCallback(Action callback)
    {
        // Multicast delegate: adding a callback twice runs it twice, and removing it once takes
        // off one copy.
        pointerEnterCallbacks += callback;
    }

    public void RemovePointerEnterCallback(Action callback)
    {
        pointerEnterCallbacks -= callback;
    }

    public void AddPointerExitCallback(Action callback)
    {
        pointerExitCallbacks += callback;
    }

    public void RemovePointerExitCallback(Action callback)
    {
        pointerExitCallbacks -= callback;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // With no callbacks the delegate is null and the call is skipped; eventData is not passed
        // on.
        pointerEnterCallbacks?.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        pointerExitCallbacks?.Invoke();
    }
}
