/// <summary>
/// The AttackRange API shared by the entity types of every context that holds AttackRangeComponent.
/// </summary>
public interface IAttackRangeEntity {

    AttackRangeComponent attackRange { get; }
    bool hasAttackRange { get; }

    void AddAttackRange(float newValue);
    void ReplaceAttackRange(float newValue);
    void RemoveAttackRange();
}
