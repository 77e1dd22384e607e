/*
 * Forwards each pointer release on this UI object to listeners of its relay, along with the event
 * data.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBehaviour_OnPointerUp : MonoBehaviour, IPointerUpHandler
{
    public Relay<PointerEventData> relay = new Relay<PointerEventData>();

    void IPointerUpHandler.OnPointerUp (PointerEventData eventData)
    {
        relay.Dispatch(eventData);
    }
}
