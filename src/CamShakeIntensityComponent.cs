/*
 * Combat-context component that stores one integer in a field named level.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class CamShakeIntensityComponent : IComponent
{
    public int level;
}
