using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro.Framework.FileSystem;

/// <summary>
/// Component carrying the Unity's File System service.
/// </summary>
[Framework]
[Unique]
public class FileSystemServiceComponent : IComponent {

	/// <summary>
	/// Only one entity in the framework context may hold the file system service.
	/// </summary>
	public IFileSystem value;

}
