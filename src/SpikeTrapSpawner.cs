/*
 * Editor-facing settings for one spike trap, matching the trap behaviour's timing and activation
 * fields, plus a slot for a spawned entity.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SpikeTrapSpawner : MonoBehaviour
{
	public List<float> durations = new List<float>();
	public bool activateOnTouch;
	public float hideDelay;
	[Tooltip("Set if trap is always live and active")]
	public bool alwaysLive;
	public bool startLive;
	public float damageInterval;
	[HideInInspector] public GameEntity spawnedEntity;
}
