/*
 * Forwards each pointer click on this UI object to listeners of its public relay, along with the
 * event data.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBehaviour_OnPointerClick : MonoBehaviour, IPointerClickHandler
{
    public Relay<PointerEventData> relay = new Relay<PointerEventData>();
    
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        relay.Dispatch(eventData);
    }
}
