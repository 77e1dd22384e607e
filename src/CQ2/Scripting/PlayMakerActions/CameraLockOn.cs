/*
 * Locks the camera onto a given transform and finishes at once. It turns ProCamera2D following and
 * shaking off and applies a preset if one is set. It then snaps the camera above the target and
 * records that point as the world grid's active position.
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
    public class CameraLockOn : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(Transform))]
        public FsmObject targetTransform;

        public CameraPreset cameraPreset;

        public override void OnEnter()
        {
            ProCamera2D.Instance.enabled = false;
            ProCamera2DShake.Instance.enabled = false;
            // With no preset assigned, the current camera settings stay as they are.
            if (cameraPreset != null)
            {
                Contexts.sharedInstance.framework.cameraService.value.SetPreset(cameraPreset);
                if (cameraPreset.autoFOV)
                    Utils.AutoFOV(cameraPreset);
            }
            // The target is read through an as cast to Transform; the editor restricts the object
            // to Transform.
            Vector3 cameraPosition = (targetTransform.Value as Transform).position;
            cameraPosition.y += ProCamera2D.Instance.OffsetY;
            cameraPosition.z = -3.5f;
            ProCamera2D.Instance.GameCamera.transform.position = cameraPosition;
            ProCamera2D.Instance.MoveCameraInstantlyToPosition(cameraPosition);
            // The stored point includes the y offset and fixed depth; CameraLockOff and
            // CameraLookAt can remove it again.
            Contexts.sharedInstance.worldGrid.ReplaceWorldGridActivePosition(cameraPosition);
            Finish();
        }
    }
}
