/*
 * Forwards each pointer exit from this UI object to listeners of its public relay, along with the
 * event data.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBehaviour_OnPointerExit : MonoBehaviour, IPointerExitHandler
{
    public Relay<PointerEventData> relay = new Relay<PointerEventData>();

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        relay.Dispatch(eventData);
    }
}
