/*
 * Combat-context component that holds a single InstantEffect value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SpellInstantEffectComponent: IComponent {
    public CatQuest.Data.InstantEffect value;
}
