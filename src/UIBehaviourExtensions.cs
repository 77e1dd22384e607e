/*
 * Exposes a UI element's pointer events as relays. Each method returns the relay of a per-event
 * helper component on the element's GameObject, adding that helper on first use. Later calls reuse
 * the same helper, so all callers share one relay per event.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public static class UIBehaviourExtensions
{
    public static Relay<PointerEventData> OnPointerEnterAsRelay(this UIBehaviour component)
    {
        return GetOrAddComponent<UIBehaviour_OnPointerEnter>(component.gameObject).relay;
    }

    public static Relay<PointerEventData> OnPointerExitAsRelay(this UIBehaviour component)
    {
        return GetOrAddComponent<UIBehaviour_OnPointerExit>(component.gameObject).relay;
    }

    public static Relay<PointerEventData> OnPointerUpAsRelay(this UIBehaviour component)
    {
        return GetOrAddComponent<UIBehaviour_OnPointerUp>(component.gameObject).relay;
    }

    public static Relay<PointerEventData> OnPointerDownAsRelay(this UIBehaviour component)
    {
        return GetOrAddComponent<UIBehaviour_OnPointerDown>(component.gameObject).relay;
    }

    public static Relay<PointerEventData> OnPointerClickAsRelay(this UIBehaviour component)
    {
        return GetOrAddComponent<UIBehaviour_OnPointerClick>(component.gameObject).relay;
    }

    static T GetOrAddComponent<T>(GameObject gameObject) where T : Component
    {
        var component = gameObject.GetComponent<T>();

        // Unity overloads == for its objects, so a destroyed component also counts as missing
        // here.
        if (component == null) component = gameObject.AddComponent<T>();

        return component;
    }
}
