using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Component carrying the game's time service. Mainly used to be able to pause the game.
/// </summary>
[Framework]
[Unique]
public class TimeServiceComponent : IComponent {

	/// <summary>
	/// Only one entity in the framework context may hold the time service.
	/// </summary>
	public ITimeService value;

}
