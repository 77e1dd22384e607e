using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listener for the Experience event, called by ExperienceEventSystem.
/// </summary>
public interface IExperienceListener {

    void OnExperience(GameStateEntity entity, int value);
}
