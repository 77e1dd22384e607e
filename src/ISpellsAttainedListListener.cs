using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the SpellsAttainedList event, called by SpellsAttainedListEventSystem.
/// </summary>
public interface ISpellsAttainedListListener {

    void OnSpellsAttainedList(GameStateEntity entity, List<SpellAttained> value);
}
