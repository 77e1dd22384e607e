/*
 * Combat-context component that stores one integer value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SpellLevelComponent : IComponent {
    public int value;
}
