/*
 * GUI component that pairs a player ID with a UIInputActions action; its Self event fires when it
 * is added or replaced.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Event(EventTarget.Self)]
public class UIInputComponent : IComponent
{
    public int playerID;
    public UIInputActions action;
}
