/*
 * Combat-context component that stores one integer value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class ManaRegenComponent : IComponent
{
    public int value;
}
