/*
 * Game-context component that holds a reference to a WeaponItemData instance.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class WeaponComponent : IComponent
{
    public CatQuest.Data.WeaponItemData value;
}
