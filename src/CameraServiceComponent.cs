using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// component carrying the game Camera service.
/// </summary>
[Framework]
[Unique]
public class CameraServiceComponent : IComponent {

	/// <summary>
	/// Only one entity in the framework context may hold the camera service.
	/// </summary>
	public ICameraService value;

}
