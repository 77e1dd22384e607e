/*
 * Feature that runs GUISystem and then TargetTrackerUpdateSystem, in the order they are added.
 */
using Entitas;

public class UISystems : Feature
{
    public UISystems(Contexts contexts)
    {
        Add(new GUISystem(contexts));
        Add(new TargetTrackerUpdateSystem(contexts));
    }
}
