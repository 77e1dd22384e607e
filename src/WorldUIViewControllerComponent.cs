/*
 * Unique GUI-context component that holds a WorldUIViewController reference.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI, Unique]
public class WorldUIViewControllerComponent : IComponent
{
    public WorldUIViewController value;
}
