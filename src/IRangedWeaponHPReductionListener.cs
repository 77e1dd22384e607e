using UnityEngine;

/// <summary>
/// Listener for the RangedWeaponHPReduction event, called by RangedWeaponHPReductionEventSystem.
/// </summary>
public interface IRangedWeaponHPReductionListener {

    void OnRangedWeaponHPReduction(GameEntity entity, float percentage);
}
