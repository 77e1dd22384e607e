/*
 * Moves each game entity that has a rigidbody and a knockback along the knockback direction with a
 * tween, then removes the knockback once its lifetime reaches its duration. Units whose data
 * forbids knockback lose the component without moving.
 */
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;
using DG.Tweening;
public sealed class KnockbackSystem : IExecuteSystem {
    [UsedImplicitly]
    private IGroup<GameEntity> group;
    private List<GameEntity> entities = new List<GameEntity>();
    
    public KnockbackSystem(Contexts contexts) {
        group = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.Rigidbody2D,
            GameMatcher.Knockback));
    }

    public void Execute() {
        // Copying the group into a list keeps the loop intact when RemoveKnockback drops an entity
        // from the group.
        group.GetEntities(entities);
        
        foreach (GameEntity entity in entities) {
            //If unit cannot knockback, cancel
            if (Utils.HasUnitConstraint(entity.unit.data.unitConstraints, UnitConstraints.CannotGetKnockback)) {
                entity.RemoveKnockback();
                continue;
            }

            // The tween starts only on the first frame, while lifetime is still zero or less.
            if (entity.knockback.lifetime <= 0) {
                DoKnockback(entity);
            }

            entity.knockback.lifetime += Time.deltaTime;

            if (entity.knockback.lifetime >= entity.knockback.duration) {
                entity.RemoveKnockback();
            }
        }
    }

    private void DoKnockback(GameEntity entity) {
        var rb = entity.rigidbody2D.value;
        // Killing earlier tweens lets a new push replace one in progress; the move runs in fixed
        // update over the whole duration.
        rb.DOKill();
        rb.DOMove(rb.position + (entity.knockback.direction * entity.knockback.distance), entity.knockback.duration)
            .SetEase(Ease.OutExpo).SetUpdate(UpdateType.Fixed);
    }
}
