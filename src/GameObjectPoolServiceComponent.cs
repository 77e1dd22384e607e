using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// component carrying the game's "Object Pool" service.
/// </summary>
[Framework]
[Unique]
public class GameObjectPoolServiceComponent : IComponent {

	/// <summary>
	/// Only one entity in the framework context may hold the pool service.
	/// </summary>
	public IGameObjectPoolService value;

}
