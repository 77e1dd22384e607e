using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

/// <summary>
/// component that flags a unique entity as the one doing the current scene transition, and carrying its current progress (in percentage from o : 0.0f to 1 : 1.0f).
/// </summary>
[Framework]
[Unique]
public class SceneTransitionComponent : IComponent {

	/// <summary>
	/// Progress runs from 0 at the start to 1 when the transition is done.
	/// </summary>
	public float progress;

}
