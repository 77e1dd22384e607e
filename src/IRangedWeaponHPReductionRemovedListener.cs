using UnityEngine;

/// <summary>
/// Listener for the RangedWeaponHPReductionRemoved event, called by
/// RangedWeaponHPReductionRemovedEventSystem.
/// </summary>
public interface IRangedWeaponHPReductionRemovedListener {

    void OnRangedWeaponHPReductionRemoved(GameEntity entity);
}
