/// <summary>
/// Holds the listeners of the RangedWeaponHPReduction event on the entity they watch.
/// </summary>
[Game]
public sealed class RangedWeaponHPReductionListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IRangedWeaponHPReductionListener> value;
}
