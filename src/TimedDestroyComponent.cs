/*
 * Entitas component holding a single float, remainingTime.
 */
using UnityEngine;

public class TimedDestroyComponent : Entitas.IComponent
{
	public float remainingTime;
}
