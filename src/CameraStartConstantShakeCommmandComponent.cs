/*
 * Command component holding the constant-shake preset to start on the camera.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;

[Framework]
public class CameraStartConstantShakeCommmandComponent : IComponent
{
    public ConstantShakePreset preset;
}
