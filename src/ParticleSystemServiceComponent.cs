using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// component carrying the game Particle System service.
/// </summary>
[Framework]
[Unique]
public class ParticleSystemServiceComponent : IComponent {

	/// <summary>
	/// Only one entity in the framework context may hold the particle service.
	/// </summary>
	public IParticleSystemService value;

}
