/*
 * Starts a constant camera shake by creating a framework command with the preset, rather than
 * calling ProCamera2D directly, then finishes without waiting.
 */
using HutongGames.PlayMaker;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraStartConstantShake : FsmStateAction
    {
        public ConstantShakePreset preset;

        public override void Reset()
        {
            preset = null;
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.framework.CreateCameraConstantShakeCommand(preset);
            Finish();
        }
    }
}
