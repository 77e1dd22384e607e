/*
 * Swaps the two player entities (ids 0 and 1) in two phases. A swap request kills tweens and
 * starts a swap teleport on both views. On a later frame, once both carry CanSwapTeleport, the
 * entities exchange ids, positions and facing, and possibly AI and camera roles. The swapStarted
 * field carries the pending swap across frames. Only single-player mode is dispatched; there,
 * player 0's command alone triggers it.
 */
using Entitas;
using Viking.Logic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;

public class SwapPlayerSystem : IExecuteSystem {
    readonly FrameworkContext frameworkContext;
    readonly GameContext gameContext;
    readonly GameStateContext gameStateContext;

    bool swapStarted = false;

    public SwapPlayerSystem(Contexts contexts) {
        frameworkContext = contexts.framework;
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
    }

    public void Execute() {
        // Precondition: entities with player ids 0 and 1 both exist.
        GameEntity p1 = gameContext.GetEntityWithPlayerId(0);
        GameEntity p2 = gameContext.GetEntityWithPlayerId(1);

        // Process swap teleport on the update (instead of fixed update) to prevent RB issues with AddForce and position change
        if (swapStarted && p1.unitFlags.value.HasUnitFlag(UnitFlags.CanSwapTeleport) && p2.unitFlags.value.HasUnitFlag(UnitFlags.CanSwapTeleport)) {
            // Until both views report CanSwapTeleport, swapStarted stays true and this check
            // repeats every frame.
            DoSwap(p1, p2);
        }

        switch (gameStateContext.gameMode.value) {
            case GameMode.SinglePlayer:
                ExecuteSinglePlayer(p1, p2);
                break;
        }
    }

    void ExecuteSinglePlayer(GameEntity p1, GameEntity p2) {
        // A swap starts when neither player is killed and neither has CannotSwap.
        if (!p1.isKilled && p1.hasSwapPlayerCommand && !p2.isKilled) {
            if (!p1.unitFlags.value.HasUnitFlag(UnitFlags.CannotSwap) && !p2.unitFlags.value.HasUnitFlag(UnitFlags.CannotSwap)) {
                // The command is removed before starting, so the next frame cannot start a second
                // swap.
                p1.RemoveSwapPlayerCommand();
                StartSwap(p1, p2);
            }
        }

        // Remove the command once it has reached the end of its lifetime
        if (p1.hasSwapPlayerCommand && frameworkContext.timeService.value.time > p1.swapPlayerCommand.lifetime) {
            // A command blocked by CannotSwap retries every frame until the time passes its
            // lifetime, so a flag that clears in time still lets the swap happen.
            p1.RemoveSwapPlayerCommand();
        }
    }

    void ExecuteTwoPlayer(GameEntity p1, GameEntity p2) {
        if (p1.isKilled == false) {
            if (p1.hasSwapPlayerCommand) {
                if (p2.isKilled == false) {
                    if (p2.hasSwapPlayerCommand) {
                        if (!p1.unitFlags.value.HasUnitFlag(UnitFlags.CannotSwap) && !p2.unitFlags.value.HasUnitFlag(UnitFlags.CannotSwap)) {
                            p1.RemoveSwapPlayerCommand();
                            p2.RemoveSwapPlayerCommand();
                            StartSwap(p1, p2);
                        }
                    }
                }
            }
        }
    }

    void StartSwap(GameEntity p1, GameEntity p2) {
        swapStarted = true;

        // Any DOTween tweens on both rigidbodies are killed before the teleport starts.
        p1.rigidbody2D.value.DOKill();
        p2.rigidbody2D.value.DOKill();

        p1.unitViewController.value.SwapTeleport();
        p2.unitViewController.value.SwapTeleport();
    }

    void DoSwap(GameEntity p1, GameEntity p2) {
        swapStarted = false;

        // Both ids are removed before either is re-added, so the entities never share an id, which
        // a primary index on PlayerId would reject. Player 0 becomes 1 and 1 becomes 0.
        p1.RemovePlayerId();
        p2.RemovePlayerId();

        p1.AddPlayerId(1);
        p2.AddPlayerId(0);

        // AI role and camera influence move only when the old player 1 was AI. The entity now
        // holding id 0 becomes human with full camera influence, and the other gets none.
        if (p2.isAIPlayer) {
            p2.isAIPlayer = false;
            p1.isAIPlayer = true;

            CameraTarget ct1 = ProCamera2D.Instance.GetCameraTarget(p1.view.transform);
            CameraTarget ct2 = ProCamera2D.Instance.GetCameraTarget(p2.view.transform);
            ProCamera2D.Instance.AdjustCameraTargetInfluence(ct1, 0, 0, 0);
            ProCamera2D.Instance.AdjustCameraTargetInfluence(ct2, 1, 1, 0);
        }

        // Transform and rigidbody positions are swapped together so the view and physics agree.
        Vector3 p1Pos = p1.view.transform.position;
        Vector3 p2Pos = p2.view.transform.position;
        p1.view.transform.position = p2Pos;
        p2.view.transform.position = p1Pos;

        p1.rigidbody2D.value.position = p2Pos;
        p2.rigidbody2D.value.position = p1Pos;

        // Facing vectors and wasFacingRight are read into temporaries first, since each assignment
        // overwrites a value the other entity still needs.
        Vector2 p1Facing = p1.facing.value;
        Vector2 p2Facing = p2.facing.value;

        bool p1Right = p1.wasFacingRight;
        bool p2Right = p2.wasFacingRight;

        p1.facing.value = p2Facing;
        p2.facing.value = p1Facing;

        p1.wasFacingRight = p2Right;
        p2.wasFacingRight = p1Right;

        // Toggled on every completed swap.
        Contexts.sharedInstance.gameState.isPlayer1Cat = !Contexts.sharedInstance.gameState.isPlayer1Cat;
    }
}
