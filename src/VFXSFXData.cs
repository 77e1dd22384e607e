/*
 * Standalone asset that pairs one visual effect with one sound, created from the editor menu and
 * read through its two fields.
 */
using System;
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(
    menuName = "CatQuest/Data/FX/VFXSFX",
    fileName = "Assets/CQ2/Data/FX/VFXSFX/NewVFXSFX")]
[Serializable]
public class VFXSFXData : ScriptableObject
{
    public VFXData vfx;
    public SoundData sfx;
}
