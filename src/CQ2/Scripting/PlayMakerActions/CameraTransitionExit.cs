/*
 * Plays the camera service's exit transition, passing false as its third argument, and waits for
 * its callback. Beforehand the game is half-paused and an input state of none is pushed. The
 * callback finishes, pops the input state and unpauses, so each push has one matching pop.
 */
using System;
using HutongGames.PlayMaker;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraTransitionExit : FsmStateAction
    {
        public CameraTransitionData transition;

        public override void Reset()
        {
            transition = null;
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
            Contexts.sharedInstance.framework.cameraService.value.TransitionExit(transition, OnTransitionComplete, false);
        }

        /// <summary>
        /// Pop returns to the input state that was active before the push.
        /// </summary>
        private void OnTransitionComplete()
        {
            Finish();
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
        }
    }
}
