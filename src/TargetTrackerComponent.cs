/*
 * Attaches a TargetTrackerViewController to a GUI entity; TargetTrackerUpdateSystem updates every
 * entity that holds one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUIAttribute]
public class TargetTrackerComponent : IComponent
{
    public TargetTrackerViewController value;
}
