/*
 * Each frame, sets each rigidbody entity's constraints to freeze everything or rotation only.
 * Players freeze fully while CannotMove is set. Other units freeze fully while attacking, or while
 * CannotMove is set without the Graviruff spell flag. NPCs then override both rules, freezing
 * fully unless moving.
 */
using Entitas;
using Viking.Logic;
using UnityEngine;

public class UpdateRigidBodyConstraintSystem : IExecuteSystem {
    GameContext gameContext;
    IGroup<GameEntity> rigidBodies;
    public UpdateRigidBodyConstraintSystem(Contexts contexts) {
        gameContext = contexts.game;
        rigidBodies = gameContext.GetGroup(GameMatcher.Rigidbody2D);
    }

    void IExecuteSystem.Execute() {
        foreach (var e in rigidBodies) {
            if (e.isPlayerControlled) {
                if (e.unitFlags.value.HasUnitFlag(UnitFlags.CannotMove)) {
                    e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeAll;
                } else {
                    e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeRotation;
                }
            } else {
                if (e.isAttacking) {
                    e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeAll;
                } else {
                    // Graviruff keeps a CannotMove unit's body free: with CannotMove and Graviruff
                    // it gets FreezeRotation, with CannotMove alone FreezeAll.
                    if (e.unitFlags.value.HasUnitFlag(UnitFlags.CannotMove) && !(e.hasSpellFlags && e.spellFlags.value.HasSpellFlag(SpellFlags.Graviruff))) {
                        e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeAll;
                    } else {
                        e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeRotation;
                    }
                }
            }

            // Checked last, so for NPCs it overrides whatever was set above.
            if (e.isNPC) {
                e.rigidbody2D.value.constraints = e.isMoving ? RigidbodyConstraints2D.FreezeRotation : RigidbodyConstraints2D.FreezeAll;
            }
        }
    }
}
