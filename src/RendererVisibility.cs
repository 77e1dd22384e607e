/*
 * Forwards Unity's became-visible and became-invisible callbacks for the attached renderer through
 * a relay. Every assignment to isVisible dispatches, even when the value is unchanged.
 */
using Sigtrap.Relays;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class RendererVisibility : MonoBehaviour
{
	public Relay<bool> OnVisibilityChanged = new Relay<bool>();
	
	private bool _isVisible;
	public bool isVisible
	{
		get => _isVisible;
		set
		{
			_isVisible = value;
			InvokeChangedEvent();
		}
	}
	
	private void OnBecameVisible()
	{
		isVisible = true;
	}
	
	private void OnBecameInvisible()
	{
		isVisible = false;
	}
	
	private void InvokeChangedEvent()
	{
		OnVisibilityChanged.Dispatch(isVisible);
	}
}
