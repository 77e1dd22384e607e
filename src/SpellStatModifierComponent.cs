/*
 * Combat-context component that holds one StatModifier, in a field named modifier.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SpellStatModifierComponent : IComponent
{
    public StatModifier modifier;
}
