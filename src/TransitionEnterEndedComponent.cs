using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Event triggered when the camera fade in has ended.
/// This is usually indication that the scene is now allowed to take control.
/// </summary>
[Framework, Event(EventTarget.Self, EventType.Added, 1)]
public class TransitionEnterEndedComponent : IComponent { }
