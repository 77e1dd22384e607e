/*
 * Game-context component that holds a reference to a SpellData instance.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class EquippedSpellComponent : IComponent
{
    public CatQuest.Data.SpellData value;
}
