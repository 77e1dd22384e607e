/*
 * Combat-context component that stores one integer value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public sealed class HealComponent : IComponent
{
    public int value;
}
