using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// component carrying the game's "Scene Management" service.
/// </summary>
[Framework]
[Unique]
public class SceneManagementServiceComponent : IComponent {

	/// <summary>
	/// Only one entity in the framework context may hold the scene service.
	/// </summary>
	public ISceneManagementService value;

}
