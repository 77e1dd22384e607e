/*
 * Moves each entity with a teleport command, rigidbody and view to the command's position. It
 * recenters the camera for a followed human player. It sets CannotTriggerPortal when the landing
 * spot overlaps a portal, checkpoint or interactable trigger. It then cancels charge, roll and
 * DOTween tweens on the rigidbody, and removes the command so each one is handled once.
 */
using System.Collections.Generic;
using Entitas;
using Viking.Logic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;

public class TeleportUnitSystem : ReactiveSystem<GameEntity> {
    /// <summary>
    /// One-slot buffer reused by the non-allocating overlap query, so at most one trigger collider
    /// is ever inspected.
    /// </summary>
    Collider2D[] colliders = new Collider2D[1];

    public TeleportUnitSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            Vector3 destination = e.teleportCommand.position;
            e.view.transform.position = destination;
            e.rigidbody2D.value.position = destination;

            if (e.hasCameraFollowTarget && !e.isAIPlayer) {
                ProCamera2D.Instance.RecalculateTargetsMidPoint();
                ProCamera2D.Instance.CenterOnTargets();
            }

            // Overlap circle (as rbCollider does not have any contacts)
            Vector2 point = (Vector2)destination;
            float radius = e.unitViewController.value.rbCollider.radius;
            Collider2D[] cols = colliders;
            // Only colliders on the Trigger layer mask count; when several overlap, just the one
            // written into the buffer is checked.
            if (Physics2D.OverlapCircleNonAlloc(point, radius, cols, Constants.LayerMask.Trigger) > 0) {
                GameObject other = colliders[0].gameObject;
                PortalTrigger portal = other.GetComponent<PortalTrigger>();
                CheckpointTrigger checkpoint = other.GetComponent<CheckpointTrigger>();
                Interactable interactable = other.GetComponent<Interactable>();

                // The flag is ORed in, leaving other unit flags as they were.
                if (portal != null || checkpoint != null || interactable != null) {
                    e.unitFlags.value |= UnitFlags.CannotTriggerPortal;
                }
            }

            // Charge and roll in progress are dropped at the new position.
            if (e.hasCharge) {
                e.RemoveCharge();
            }

            if (e.hasRollCommand) {
                e.RemoveRollCommand();
            }

            e.rigidbody2D.value.DOKill();

            e.RemoveTeleportCommand();
        }
    }

    protected override bool Filter(GameEntity entity) {
        // Rechecked because a collected entity may lose a component before Execute runs.
        return entity.hasTeleportCommand && entity.hasRigidbody2D && entity.hasView;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(
                   GameMatcher.AllOf(
                       GameMatcher.TeleportCommand,
                       GameMatcher.Rigidbody2D,
                       GameMatcher.View)
               );
    }
}
