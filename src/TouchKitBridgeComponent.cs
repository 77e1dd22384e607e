/*
 * Unique bridge that touch input initializes, executes each frame and tears down.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;


[Input, Unique]
public class TouchKitBridgeComponent : IComponent
{
    public TouchKitBridge value;
}
