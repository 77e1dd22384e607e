/// <summary>
/// The DashAttack API shared by the entity types of every context that holds DashAttackComponent.
/// </summary>
public interface IDashAttackEntity {

    bool isDashAttack { get; set; }
}
