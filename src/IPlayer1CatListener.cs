using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the Player1Cat event, called by Player1CatEventSystem.
/// </summary>
public interface IPlayer1CatListener {

    void OnPlayer1Cat(GameStateEntity entity);
}
