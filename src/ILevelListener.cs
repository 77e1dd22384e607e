using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the Level event, called by LevelEventSystem.
/// </summary>
public interface ILevelListener {

    void OnLevel(GameStateEntity entity, int value);
}
