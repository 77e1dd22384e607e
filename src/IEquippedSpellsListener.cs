using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the EquippedSpells event, called by EquippedSpellsEventSystem.
/// </summary>
public interface IEquippedSpellsListener {

    void OnEquippedSpells(GameStateEntity entity, SpellAttained[] catSpells, SpellAttained[] dogSpells);
}
