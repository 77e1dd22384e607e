/// <summary>
/// Camera zoom request.
/// </summary>
public enum CameraZoomCommand {
    In,
    Out,
}
