/*
 * Pooled marker that shows an attack's reach as a fixed range circle and an inner circle that
 * grows with progress. The sorting layer is set once when the pool creates the instance.
 */
using Gardaro.Core;
using UnityEngine;
using UnityEngine.Rendering;

public class AttackTell : PoolableMonoBehaviour
{
	public SortingGroup sortingGroup;

	public Transform rangeCircleTransform;
	public Transform durationCircleTransform;

	[Range(0, 1f)]
	public float progress;

	/// <summary>
	/// The inner circle is the range circle's scale times t, all three axes included. For example,
	/// t = 0.5 with a range scale of (2, 2, 1) gives (1, 1, 0.5).
	/// </summary>
	public void UpdateProgress(float t)
	{
		progress = t;
		durationCircleTransform.localScale = progress * rangeCircleTransform.localScale;
	}

	protected internal override void OnCreateInstance()
	{
		sortingGroup.sortingLayerID = Constants.SortingLayer.Road;
	}

	protected internal override void OnGetInstance()
	{
	}

	protected internal override void OnReturnInstance()
	{
	}
}
