/*
 * A circular damage zone: it tracks player-controlled units inside its trigger collider and, while
 * at least one is inside, keeps an entity carrying this trigger. DoUpdate hits each tracked unit
 * for a percentage of its max health and then marks it CannotBeSpiked for damageInterval seconds,
 * so a unit is hit at most once per interval. DoReset empties the list and destroys the entity.
 */
using System.Collections.Generic;
using UnityEngine;
using CatQuest;

[RequireComponent(typeof(CircleCollider2D))]
public class DamageTrigger : MonoBehaviour
{
    /// <summary>
    /// Share of the target's max health passed to Formula.CalculatePercentageDamage along with its
    /// max defence.
    /// </summary>
    [SerializeField] private float percentageDamage;
    [SerializeField] private float damageInterval;
    private CircleCollider2D circleCollider;
    private List<GameEntity> triggeringEntities = new List<GameEntity>();
    private GameEntity entity;

    void Awake()
    {
        circleCollider = GetComponent<CircleCollider2D>();
        // Forced on so entries and exits arrive as trigger callbacks.
        circleCollider.isTrigger = true;
        entity = null;
    }

    public void DoUpdate()
    {
        foreach(var triggerEntity in triggeringEntities) {
            if(!triggerEntity.unitFlags.value.HasFlag(UnitFlags.CannotBeSpiked)) {
                DoDamageToTarget(triggerEntity);
                Contexts.sharedInstance.game.CreateTimedSetUnitFlagCommand(triggerEntity, UnitFlags.CannotBeSpiked, damageInterval);
            }
        }
    }

    public void DoReset()
    {
        triggeringEntities.Clear();
        if(entity != null) {
            entity.Destroy();
            entity = null;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        var e = collision.gameObject.GetComponentInParent<UnitViewController>().entity;
        if(e.isPlayerControlled) {
            triggeringEntities.Add(e);
        }

        // The entity is created when the first player unit enters; later entries reuse it.
        if(entity == null && triggeringEntities.Count > 0) {
            entity = Contexts.sharedInstance.game.CreateEntity();
            entity.AddDamageTrigger(this);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        var e = collision.gameObject.GetComponentInParent<UnitViewController>().entity;
        if(e.isPlayerControlled) {
            triggeringEntities.Remove(e);
        }

        // Destroyed once the last tracked unit leaves.
        if(entity != null && triggeringEntities.Count == 0) {
            entity.Destroy();
            entity = null;
        }
    }

    void DoDamageToTarget(GameEntity target)
    {
        // AI players are tracked but never damaged.
        if(target.isAIPlayer) {
            return;
        }

        if(target.isKilled || target.unitFlags.value.HasFlag(UnitFlags.CannotTakeDamage)) {
            return;
        }

        var targetMaxHealth = target.GetMaxHealth();
        if(Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer && target.isMonster) {
            // In two-player mode a monster's max health is scaled by the co-op modifier and
            // rounded up before the percentage applies.
            targetMaxHealth = Mathf.CeilToInt(targetMaxHealth * Contexts.sharedInstance.config.gameConfig.value.coopHealthModifier);
        }

        var damage = Formula.CalculatePercentageDamage(targetMaxHealth, target.GetMaxDefence(), percentageDamage);
        Contexts.sharedInstance.combat.CreateDamage(target, damage, DamageType.Neutral, ElementalType.Physical);
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterHit);
    }
}
