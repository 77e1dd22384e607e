using UnityEngine;

/// <summary>
/// Listener for the Health event, called by HealthEventSystem.
/// </summary>
public interface IHealthListener {

    void OnHealth(GameEntity entity, int value);
}
