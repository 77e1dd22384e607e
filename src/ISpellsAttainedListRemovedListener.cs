using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the SpellsAttainedListRemoved event, called by
/// SpellsAttainedListRemovedEventSystem.
/// </summary>
public interface ISpellsAttainedListRemovedListener {

    void OnSpellsAttainedListRemoved(GameStateEntity entity);
}
