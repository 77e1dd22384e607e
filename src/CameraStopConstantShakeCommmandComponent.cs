/*
 * Command component holding how long the camera takes to stop its constant shake.
 */
using Entitas;

[Framework]
public class CameraStopConstantShakeCommmandComponent : IComponent
{
    public float duration;
}
