/*
 * Framework component bundling a scene command with its scene and camera transition data.
 */
using CatQuest.Data;
using Entitas;
using UnityEngine;

[Framework]
public class SceneCommandComponent : IComponent {

	public SceneCommand sceneCommand;
	public SceneData sceneData;
	public CameraTransitionData cameraTransitionData;

}
