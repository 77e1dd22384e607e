/*
 * Per-type turret configuration: prefab, shot effect, shot sound and projectile launch parameters.
 */
using System;
using UnityEngine;

[Serializable]
public class TurretTrapSettings
{
    public GameObject prefab;
    public CatQuest.Data.VFXData vfxOnShoot;
    public ProjectileLaunchParams projectileLaunchParams;
    public CatQuest.Data.SoundData sfxOnShoot;
}
