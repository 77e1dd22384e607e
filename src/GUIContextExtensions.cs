/// <summary>
/// Extension methonds for the GUI Context.
/// </summary>
public static class GUIContextExtensions {

	/// <summary>
	/// Creates a new unique entity to trigger a reset of all UI Trackers.
	/// </summary>
	/// <returns>The target tracker update entity.</returns>
	/// <param name="context">Context.</param>
	/// <param name="tracker">Tracker.</param>
	public static GUIEntity CreateTargetTrackerUpdateEntity(this GUIContext context, TargetTrackerViewController tracker) {
		// Every call makes a new entity, so repeat calls add more requests.
		var entity = context.CreateEntity();
		entity.AddTargetTracker(tracker);
		return entity;
	}

	/// <summary>
	/// Sends a zoom request through the GUI context for whoever handles it.
	/// </summary>
	public static GUIEntity CreateZoomCommand(this GUIContext context, CameraZoomCommand zoom) {
		var entity = context.CreateEntity();
		entity.AddCameraZoomCommand(zoom);
		return entity;
	}
}
