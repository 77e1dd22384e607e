/*
 * Turns ProCamera2D off and tweens the camera over 0.75 seconds to depth -20 above the targets'
 * midpoint, finishing when the tween ends. Following stays off; CameraZoomIn is one action that
 * turns it back on.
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
    public class CameraZoomOut : FsmStateAction
    {
        public override void OnEnter()
        {
            ProCamera2D.Instance.enabled = false;
            Transform cameraTransform = ProCamera2D.Instance.GameCamera.transform;
            Vector3 zoomOutPosition = ProCamera2D.Instance.TargetsMidPoint;
            // Scales the y offset by the depth ratio 20/3.5, about 5.7, so an offset of 0.7
            // becomes 4.
            zoomOutPosition.y += -20f * ProCamera2D.Instance.OffsetY / -3.5f;
            zoomOutPosition.z = -20f;
            cameraTransform.DOLocalMove(zoomOutPosition, 0.75f).SetEase(Ease.InOutCubic).OnComplete(() =>
            {
                Finish();
            });
        }
    }
}
