using UnityEngine;

/// <summary>
/// The ProjectileStats API shared by the entity types of every context that holds
/// ProjectileStatsComponent.
/// </summary>
public interface IProjectileStatsEntity {

    ProjectileStatsComponent projectileStats { get; }
    bool hasProjectileStats { get; }

    void AddProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType);
    void ReplaceProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType);
    void RemoveProjectileStats();
}
