/*
 * Pans the camera with a DOTween tween, either to the players' midpoint or to a chosen transform.
 * While it moves, the game is half-paused, input is set to none, trackers are hidden and
 * ProCamera2D following is off. On completion it always unpauses and finishes. Only in players
 * mode does it also restore trackers, following and world input; a look at a transform leaves
 * those as they were set on entry.
 */
using HutongGames.PlayMaker;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;
using DG.Tweening;
using UpdateType = DG.Tweening.UpdateType;
using Gardaro.Core;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraLookAt : FsmStateAction
    {
        /// <summary>
        /// When true, the destination is the players' midpoint, and targetTransform is hidden in
        /// the editor through IsLookAtPlayers.
        /// </summary>
        public FsmBool lookAtPlayers;

        [RequiredField]
        [ObjectType(typeof(Transform))]
        [HideIf("IsLookAtPlayers")]
        public FsmObject targetTransform;

        /// <summary>
        /// Tween length in seconds; Reset sets it to 3, with OutSine as the easing.
        /// </summary>
        public FsmFloat moveToDuration;
        public Ease overrideEasing;

        public override void Reset()
        {
            lookAtPlayers = false;
            moveToDuration = 3.0f;
            overrideEasing = Ease.OutSine;
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
            Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(false);
            // Following is switched off so that the tween alone moves the camera.
            ProCamera2D.Instance.enabled = false;
            Vector3 destination;
            if (IsLookAtPlayers())
            {
                ProCamera2D.Instance.RecalculateTargetsMidPoint();
                destination = ProCamera2D.Instance.TargetsMidPoint;
                // Looking at players clears the active grid position. Looking at a transform
                // replaces it with the destination, taken before the offset and depth are applied.
                if (Contexts.sharedInstance.worldGrid.hasWorldGridActivePosition)
                    Contexts.sharedInstance.worldGrid.RemoveWorldGridActivePosition();
            }
            else
            {
                destination = (targetTransform.Value as Transform).position;
                Contexts.sharedInstance.worldGrid.ReplaceWorldGridActivePosition(destination);
            }
            destination.y += ProCamera2D.Instance.OffsetY;
            destination.z = -3.5f;
            // SetUpdate with Late and true runs the tween in LateUpdate, independent of time
            // scale, so it keeps moving while the game is half-paused.
            ProCamera2D.Instance.GameCamera.transform.DOMove(destination, moveToDuration.Value).SetEase(overrideEasing).SetUpdate(UpdateType.Late, true).OnComplete(OnComplete);
        }

        private void OnComplete()
        {
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            if (IsLookAtPlayers())
            {
                Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(true);
                ProCamera2D.Instance.enabled = true;
                // Syncs ProCamera2D to where the tween left the camera, so following resumes from
                // that point.
                ProCamera2D.Instance.MoveCameraInstantlyToPosition(ProCamera2D.Instance.GameCamera.transform.position);
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
                if (Contexts.sharedInstance.worldGrid.hasWorldGridActivePosition)
                    Contexts.sharedInstance.worldGrid.RemoveWorldGridActivePosition();
            }
            Finish();
        }

        /// <summary>
        /// Looked up by name from the HideIf attribute on targetTransform.
        /// </summary>
        public bool IsLookAtPlayers() => lookAtPlayers.Value;
    }
}
