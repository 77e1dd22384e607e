/*
 * Tweens the camera's local position over 0.75 seconds to the targets' midpoint, using the y
 * offset and fixed depth of the lock actions. Only after the tween does it turn ProCamera2D on and
 * finish.
 */
using HutongGames.PlayMaker;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;
using DG.Tweening;
using Gardaro.Core;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraZoomIn : FsmStateAction
    {
        public override void OnEnter()
        {
            Transform cameraTransform = ProCamera2D.Instance.GameCamera.transform;
            // The midpoint is read without recalculation, so it is whatever ProCamera2D last
            // computed.
            Vector3 zoomInPosition = ProCamera2D.Instance.TargetsMidPoint;
            zoomInPosition.y += ProCamera2D.Instance.OffsetY;
            zoomInPosition.z = -3.5f;
            cameraTransform.DOLocalMove(zoomInPosition, 0.75f).SetEase(Ease.InOutCubic).OnComplete(() =>
            {
                ProCamera2D.Instance.enabled = true;
                Finish();
            });
        }
    }
}
