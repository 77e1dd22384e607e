/*
 * Carries the Rewired action event; console processing reads its event type.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public sealed class InputActionDataComponent : IComponent {
    public Rewired.InputActionEventData value;
}
