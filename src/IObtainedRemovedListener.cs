using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the ObtainedRemoved event, called by ObtainedRemovedEventSystem.
/// </summary>
public interface IObtainedRemovedListener {

    void OnObtainedRemoved(GameStateEntity entity);
}
