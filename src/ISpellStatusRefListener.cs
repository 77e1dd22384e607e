using System.Collections.Generic;

/// <summary>
/// Listener for the SpellStatusRef event, called by SpellStatusRefEventSystem.
/// </summary>
public interface ISpellStatusRefListener {

    void OnSpellStatusRef(GameEntity entity, List<SpellStatusStackEntry> entries);
}
