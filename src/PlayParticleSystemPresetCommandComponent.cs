/*
 * Framework command component holding the particle system preset to play.
 */
using CatQuest.Data;
using Entitas;
using UnityEngine;

[Framework]
public class PlayParticleSystemPresetCommandComponent : IComponent {

	public ParticleSystemPreset preset;

}
