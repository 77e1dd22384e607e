/*
 * Releases the camera lock and finishes at once. It turns ProCamera2D following and shaking back
 * on and reapplies the configured preset. It then snaps the camera to the targets' midpoint and
 * clears any active world-grid position.
 */
using HutongGames.PlayMaker;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraLockOff : FsmStateAction
    {
        public override void OnEnter()
        {
            Debug.Log("CAMERA LOCK OFF!");
            ProCamera2D.Instance.enabled = true;
            ProCamera2DShake.Instance.enabled = true;
            CameraPreset preset = Contexts.sharedInstance.config.cameraPreset.value;
            Contexts.sharedInstance.framework.cameraService.value.SetPreset(preset);
            // Field of view is refit only when the preset asks for it.
            if (preset.autoFOV) Utils.AutoFOV(preset);
            // The midpoint is recalculated first, so the snap uses the targets' current positions
            // rather than a stale value.
            ProCamera2D.Instance.RecalculateTargetsMidPoint();
            Vector3 cameraPosition = ProCamera2D.Instance.TargetsMidPoint;
            cameraPosition.y += ProCamera2D.Instance.OffsetY;
            // The same fixed depth that the other camera actions here snap or tween to.
            cameraPosition.z = -3.5f;
            ProCamera2D.Instance.GameCamera.transform.position = cameraPosition;
            // Both the camera transform and ProCamera2D's own position are moved to the same
            // point.
            ProCamera2D.Instance.MoveCameraInstantlyToPosition(cameraPosition);
            if (Contexts.sharedInstance.worldGrid.hasWorldGridActivePosition)
                Contexts.sharedInstance.worldGrid.RemoveWorldGridActivePosition();
            Finish();
        }
    }
}
