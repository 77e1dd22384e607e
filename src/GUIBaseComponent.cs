/*
 * Unique GUI-context component that holds a reference to a GUIBase instance.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI, Unique]
public class GUIBaseComponent : IComponent
{
    public GUIBase value;
}
