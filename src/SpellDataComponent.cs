/*
 * SpellData reference declared for both the Combat and GameState contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat, GameState]
public class SpellDataComponent : IComponent
{
    public CatQuest.Data.SpellData data;
}
