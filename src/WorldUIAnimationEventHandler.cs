/*
 * Exposes show and hide animation events as C# events, firing only when something is subscribed.
 */
using System;
using UnityEngine;

public class WorldUIAnimationEventHandler : MonoBehaviour
{
	public event Action OnShow;
	public event Action OnHide;

	void AnimationEvent_OnShow()
	{
		if (OnShow != null) OnShow();
	}

	void AnimationEvent_OnHide()
	{
		if (OnHide != null) OnHide();
	}
}
