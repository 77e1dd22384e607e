/*
 * Fires one ProCamera2D shake with the assigned preset and finishes at once, without waiting for
 * the shake to end.
 */
using HutongGames.PlayMaker;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraShake : FsmStateAction
    {
        public Com.LuisPedroFonseca.ProCamera2D.ShakePreset preset = null;

        public override void Reset()
        {
            preset = null;
        }

        public override void OnEnter()
        {
            ProCamera2DShake.Instance.Shake(preset);
            Finish();
        }
    }
}
