/*
 * Each frame outside flight, in single-player mode, teleports the companion (player id 1) to the
 * player (player id 0) once it strays too far, and drops it out of combat mode. The distance limit
 * comes from the game config read in Start, so Start must run before Update. The teleport is
 * skipped unless both entities exist with views and the companion lacks the CannotTeleport flag.
 */
using System;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Core;

public class CameraBounds : MonoBehaviour {
	[SerializeField] private EdgeCollider2D edgeCollider;
	[SerializeField] public Rect viewportBounds;
	[SerializeField] public Rect colliderBounds;
	public ViewportOffset colliderViewportOffset;

	public bool useViewportToLockCameraBounds;
	public bool modifyInfluence;

	private bool lockCameraBounds;

	Plane worldPlane;

    GameConfigData gameData;

	void Start() {
		// Built from three points, this is the plane through the origin spanned by the X and Y
		// axes, the z = 0 plane.
		worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);
		transform.rotation = Quaternion.identity;
        gameData = Contexts.sharedInstance.config.gameConfig.value;
	}

    Vector2[] corners = new Vector2[5];

    void Update() {
        if (Contexts.sharedInstance.gameState.isFlying) {
            return;
        }

        GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity companion = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        if (Contexts.sharedInstance.gameState.hasGameMode && Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer &&
            player != null && player.hasView && companion != null && companion.hasView) {

            // This is the squared distance, so a configured limit of 100 keeps the companion
            // within 10 units.
            var distance = (companion.view.transform.position - player.view.transform.position).sqrMagnitude;
            var limit = companion.isInCombatMode ? gameData.companionSettings.inCombatTeleportDistance : gameData.companionSettings.outOfCombatTeleportDistance;
            // Teleporting also clears combat mode, so the next frame compares against the
            // out-of-combat limit.
            if (distance > limit && !Utils.HasUnitFlag(companion.unitFlags.value, UnitFlags.CannotTeleport)) {
                companion.unitViewController.value.Teleport(player.view.transform.position);
                companion.isInCombatMode = false;
            }
        }
    }

	[Serializable]
	public class ViewportOffset {
		public Vector3 topLeft;
		public Vector3 topRight;
		public Vector3 bottomLeft;
		public Vector3 bottomRight;
	}
}
