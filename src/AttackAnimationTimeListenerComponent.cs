/// <summary>
/// Holds the listeners of the AttackAnimationTime event on the entity they watch.
/// </summary>
[Game]
public sealed class AttackAnimationTimeListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IAttackAnimationTimeListener> value;
}
