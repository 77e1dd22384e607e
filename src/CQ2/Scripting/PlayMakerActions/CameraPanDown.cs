/*
 * Plays a pan by placing the camera at a start depth and tweening its local z to a fixed end depth
 * after a delay. For the pan, the game is half-paused, input is set to none and trackers are
 * hidden. The tween's completion callback restores all three and then finishes the action.
 */
using System;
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
    public class CameraPanDown : FsmStateAction
    {
        /// <summary>
        /// Depth set on entry. With Reset's -6 and the end depth of -3.5, the camera travels 2.5
        /// units along z over 3 seconds.
        /// </summary>
        public FsmFloat cameraStartZ;
        public FsmFloat cameraPanDuration;
        public FsmFloat panStartDelay;

        public override void Reset()
        {
            cameraStartZ = -6.0f;
            cameraPanDuration = 3.0f;
            panStartDelay = 0.5f;
        }

        public override void OnEnter()
        {
            OnPanDownStart();
            Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(false);
            ProCamera2D.Instance.GameCamera.transform.SetLocalZ(cameraStartZ.Value);
            // The start depth is applied at once, so the camera already sits at cameraStartZ
            // during panStartDelay.
            ProCamera2D.Instance.GameCamera.transform.DOLocalMoveZ(cameraEndZ, cameraPanDuration.Value).SetDelay(panStartDelay.Value).OnComplete(OnPanDownComplete);
        }

        public override void OnExit()
        {
        }

        private void OnPanDownStart()
        {
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
        }

        private void OnPanDownComplete()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(true);
            Finish();
        }
        
        /// <summary>
        /// End depth, matching the depth the other camera actions use; being private, it is not
        /// editable in the editor.
        /// </summary>
        private float cameraEndZ = -3.5f;
    }
}
