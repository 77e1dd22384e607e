using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// component carrying the game's saved settings service.
/// </summary>
[Framework]
[Unique]
public class SavedSettingsComponent : IComponent {

	/// <summary>
	/// Only one entity in the framework context may hold the saved settings.
	/// </summary>
	public SavedSettings value;

}
