/*
 * Command component holding the ProCamera2D shake preset to play once.
 */
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;

[Framework]
public class CameraShakeCommandComponent : IComponent
{
    public ShakePreset preset;
}
