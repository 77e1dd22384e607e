using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Moves units along their charge (attack lunge, roll, dash): the distance is covered evenly over
/// the duration, and the charge is removed when the duration has passed.
/// </summary>
public sealed class ChargeSystem : IExecuteSystem {
    readonly FrameworkContext frameworkContext;
    readonly IGroup<GameEntity> group;
    readonly List<GameEntity> entities = new List<GameEntity>();

    public ChargeSystem(Contexts contexts) {
        frameworkContext = contexts.framework;
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Rigidbody2D, GameMatcher.Charge));
    }

    public void Execute() {
        float deltaTime = frameworkContext.timeService.value.deltaTime;
        group.GetEntities(entities);
        foreach (var e in entities) {
            var charge = e.charge;
            float step = charge.duration > deltaTime ? deltaTime / charge.duration : 1f;
            e.rigidbody2D.value.position += charge.direction.normalized * (charge.distance * step);
            charge.distance -= charge.distance * step;
            charge.duration -= deltaTime;
            if (charge.duration <= 0f) {
                e.RemoveCharge();
            }
        }
    }
}
