using UnityEngine;

/// <summary>
/// Listener for the LastSpellUsed event, called by LastSpellUsedEventSystem.
/// </summary>
public interface ILastSpellUsedListener {

    void OnLastSpellUsed(GameEntity entity, CombatEntity spellEntity);
}
