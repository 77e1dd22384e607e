/*
 * Applies SetUnitFlags request entities to the unit flags of their target. A request without a
 * timer ORs its flags in once and is destroyed. A timed request ORs them in each frame until its
 * timer completes, then clears those bits and is destroyed. Requests whose target lacks UnitFlags
 * are destroyed unused.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UnitFlagsSystem : IExecuteSystem {
    readonly FrameworkContext frameworkContext;
    readonly IGroup<GameEntity> group;

    List<GameEntity> entities = new List<GameEntity>(2);

    public UnitFlagsSystem(Contexts contexts) {
        frameworkContext = contexts.framework;
        group = contexts.game.GetGroup(GameMatcher.SetUnitFlags);
    }

    public void Execute() {
        group.GetEntities(entities);

        float dt = frameworkContext.timeService.value.deltaTime;

        foreach (var e in entities) {
            if (!e.setUnitFlags.target.hasUnitFlags) {
                e.isDestroyed = true;
                continue;
            }

            if (e.hasTimer) {
                if (e.isTimerComplete) {
                    // Clearing with AND NOT removes every bit of this request even if another
                    // request also set it; target 1111 with flags 0110 becomes 1001.
                    UnitFlagsComponent flagComponent = e.setUnitFlags.target.unitFlags;

                    // And keep mask
                    flagComponent.value &= ~e.setUnitFlags.flags;

                    e.isDestroyed = true;
                } else {
                    // Or mask
                    e.setUnitFlags.target.unitFlags.value |= e.setUnitFlags.flags;
                }
            } else {
                // Or mask
                e.setUnitFlags.target.unitFlags.value |= e.setUnitFlags.flags;

                e.isDestroyed = true;
            }
        }
    }
}
