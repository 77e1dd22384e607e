/// <summary>
/// Holds the listeners of the RangedWeaponHPReductionRemoved event on the entity they watch.
/// </summary>
[Game]
public sealed class RangedWeaponHPReductionRemovedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener> value;
}
