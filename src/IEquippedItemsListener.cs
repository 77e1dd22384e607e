using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the EquippedItems event, called by EquippedItemsEventSystem.
/// </summary>
public interface IEquippedItemsListener {

    void OnEquippedItems(GameStateEntity entity, EquippedItem[] cat, EquippedItem[] dog);
}
