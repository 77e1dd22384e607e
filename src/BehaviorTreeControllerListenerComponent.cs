/// <summary>
/// Holds the listeners of the BehaviorTreeController event on the entity they watch.
/// </summary>
[Game]
public sealed class BehaviorTreeControllerListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IBehaviorTreeControllerListener> value;
}
