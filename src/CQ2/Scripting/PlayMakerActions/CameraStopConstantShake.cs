/*
 * Requests that the constant camera shake stop by creating a framework command with a fixed 0.5
 * argument, and finishes at once.
 */
using HutongGames.PlayMaker;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraStopConstantShake : FsmStateAction
    {
        public override void OnEnter()
        {
            Contexts.sharedInstance.framework.CreateCameraStopConstantShakeCommand(0.5f);
            Finish();
        }
    }
}
