using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the GameMode event, called by GameModeEventSystem.
/// </summary>
public interface IGameModeListener {

    void OnGameMode(GameStateEntity entity, GameMode value);
}
