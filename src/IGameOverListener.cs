using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the GameOver event, called by GameOverEventSystem.
/// </summary>
public interface IGameOverListener {

    void OnGameOver(GameStateEntity entity, bool value);
}
