/// <summary>
/// The AttackTell API shared by the entity types of every context that holds AttackTellComponent.
/// </summary>
public interface IAttackTellEntity {

    AttackTellComponent attackTell { get; }
    bool hasAttackTell { get; }

    void AddAttackTell(AttackTell newValue);
    void ReplaceAttackTell(AttackTell newValue);
    void RemoveAttackTell();
}
