/*
 * Turns framework commands for scene changes, particle presets and camera shakes into entities,
 * each holding one command component built from the given arguments. Stopping a constant shake
 * takes only a duration.
 */
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
/// <summary>
/// Extension Methods for the Framework Context
/// </summary>
public static class FrameworkContextExtensions {

	/// <summary>
	/// Bundles the command, the scene data and the camera transition into one SceneCommand
	/// component.
	/// </summary>
	public static FrameworkEntity CreateSceneCommand(this FrameworkContext context, SceneCommand command, SceneData data, CameraTransitionData transition) {

		var entity = context.CreateEntity();
		entity.AddSceneCommand(command, data, transition);
		return entity;

	}

	public static FrameworkEntity CreatePlayParticleSystemPresetCommand(this FrameworkContext context, ParticleSystemPreset preset) {
		var entity = context.CreateEntity();
		entity.AddPlayParticleSystemPresetCommand(preset);
		return entity;
	}

	public static FrameworkEntity CreateCameraShakeCommand(this FrameworkContext context, ShakePreset preset) {
		var entity = context.CreateEntity();
		entity.AddCameraShakeCommand(preset);
		return entity;
	}

	public static FrameworkEntity CreateCameraConstantShakeCommand(this FrameworkContext context, ConstantShakePreset preset) {
		var entity = context.CreateEntity();
		entity.AddCameraStartConstantShakeCommmand(preset);
		return entity;
	}

	public static FrameworkEntity CreateCameraStopConstantShakeCommand(this FrameworkContext context, float duration) {
		var entity = context.CreateEntity();
		entity.AddCameraStopConstantShakeCommmand(duration);
		return entity;
	}

}
