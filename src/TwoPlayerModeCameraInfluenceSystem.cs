/*
 * Each frame in two-player mode, finds the world Y of the camera's bottom and top edges on the z =
 * 0 plane. It then maps each player's Y into that span and sets the player's ProCamera2D influence
 * to one minus that fraction, with a floor of 0.4. Players 0 and 1 must exist with position and
 * view components, because both are used without checks.
 */
using UnityEngine;
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;

/// <summary>
/// Changes how strong a player influence the camera target position based on how high on the screen they are.
/// </summary>
public class TwoPlayerModeCameraInfluenceSystem : IExecuteSystem
{
    GameStateContext gameStateContext;

    /// <summary>
    /// Built through the points (1,0,0), (0,1,0) and the origin, so this is the z = 0 plane.
    /// </summary>
    Plane worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);

    public TwoPlayerModeCameraInfluenceSystem(Contexts contexts)
    {
        gameStateContext = contexts.gameState;
    }

    public void Execute()
    {
        if (gameStateContext.IsTwoPlayerMode())
        {
            GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

            //calculate camera y boundaries
            Ray ray = ProCamera2D.Instance.GameCamera.ViewportPointToRay(new Vector3(0.5f, 0));
            worldPlane.Raycast(ray, out float dist);

            // World Y where the ray through the bottom centre of the viewport meets the plane.
            float bottom = ray.GetPoint(dist).y;

            ray = ProCamera2D.Instance.GameCamera.ViewportPointToRay(new Vector3(0.5f, 1));
            worldPlane.Raycast(ray, out dist);

            float top = ray.GetPoint(dist).y;

            //decrease influence as playerY get closer to screen top
            float p1Influence = Mathf.Max(0.4f, 1 - Mathf.InverseLerp(bottom, top, p1.position.value.y));
            float p2Influence = Mathf.Max(0.4f, 1 - Mathf.InverseLerp(bottom, top, p2.position.value.y));

            CameraTarget targetP1 = ProCamera2D.Instance.GetCameraTarget(p1.view.transform);
            // The same influence is applied to both the horizontal and the vertical axis.
            ProCamera2D.Instance.AdjustCameraTargetInfluence(targetP1, p1Influence, p1Influence);

            CameraTarget targetP2 = ProCamera2D.Instance.GetCameraTarget(p2.view.transform);
            ProCamera2D.Instance.AdjustCameraTargetInfluence(targetP2, p2Influence, p2Influence);
        }
    }
}
