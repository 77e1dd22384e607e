using UnityEngine;

/// <summary>
/// The Position API shared by the entity types of every context that holds PositionComponent.
/// </summary>
public interface IPositionEntity {

    PositionComponent position { get; }
    bool hasPosition { get; }

    void AddPosition(Vector3 newValue);
    void ReplacePosition(Vector3 newValue);
    void RemovePosition();
}
