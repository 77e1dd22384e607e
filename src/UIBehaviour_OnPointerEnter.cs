using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards pointer enter to its relay, but only while the cursor is visible.
/// </summary>
public class UIBehaviour_OnPointerEnter : MonoBehaviour, IPointerEnterHandler
{
        public Relay<PointerEventData> relay = new Relay<PointerEventData>();
        
        void IPointerEnterHandler.OnPointerEnter (PointerEventData eventData)
	{
		//If mouse input is active, dispatch the event
		if (Cursor.visible)
		{
					relay.Dispatch(eventData);
		}
	}
}
