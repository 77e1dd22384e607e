/*
 * Entitas game-context components for spike traps: one carries a trap's timing, damage and
 * transform settings, one links an entity to its live SpikeTrapBehaviour, and one links it to a
 * SpikeTrapSpawner.
 */
using UnityEngine;
using System.Collections.Generic;
using Entitas;

[Game]
public class SpikeTrapBaseDataComponent : IComponent
{
    public bool activateOnTouch;
    public float hideDelay;
    public bool alwaysLive;
    public List<float> durations;
    public bool startLive;
    public float percentageDamageToPlayer;
    public int flatDamageToEnemy;
    public float damageInterval;
    public Transform transform;
}

[Game]
public class SpikeTrapComponent : IComponent
{
    public SpikeTrapBehaviour value;
}

[Game]
public class SpikeTrapSpawnerComponent : IComponent
{
    public SpikeTrapSpawner value;
}
