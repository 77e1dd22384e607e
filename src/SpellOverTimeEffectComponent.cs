/*
 * Combat-context component that holds a single OverTimeEffect value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SpellOverTimeEffectComponent: IComponent {
    public CatQuest.Data.OverTimeEffect value;
}
