/*
 * Forwards each pointer press on this UI object to listeners of its public relay, along with the
 * event data.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBehaviour_OnPointerDown : MonoBehaviour, IPointerDownHandler
{
    public Relay<PointerEventData> relay = new Relay<PointerEventData>();
    
    void IPointerDownHandler.OnPointerDown (PointerEventData eventData)
    {
        relay.Dispatch(eventData);
    }
}
