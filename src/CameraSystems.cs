/// <summary>
/// Groups the camera systems into one feature that runs them in the order added: preset setup
/// first, then follow, shake, influence, zoom and camera update.
/// </summary>
public sealed class CameraSystems : Feature
{
    public CameraSystems(Contexts contexts)
    {
        Add(new InitializeCameraSystem(contexts));
        Add(new CameraFollowSystem(contexts));
        Add(new CameraShakeSystem(contexts));
        Add(new CameraInfluenceSystem(contexts));
        Add(new TwoPlayerModeCameraInfluenceSystem(contexts));
        Add(new CameraZoomSystem(contexts));
        Add(new UpdateCameraSystem(contexts));
    }
}
