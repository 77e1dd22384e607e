using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the Obtained event, called by ObtainedEventSystem.
/// </summary>
public interface IObtainedListener {

    void OnObtained(GameStateEntity entity);
}
