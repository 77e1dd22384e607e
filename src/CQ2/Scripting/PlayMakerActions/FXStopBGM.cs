/*
 * Stops background music, passing fadeDuration (0.5 after Reset) to StopBGM, and finishes without
 * waiting for the fade.
 */
using HutongGames.PlayMaker;
using CatQuest;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class FXStopBGM : FsmStateAction
    {
        public float fadeDuration;

        public override void Reset()
        {
            fadeDuration = 0.5f;
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.audio.StopBGM(fadeDuration);
            Finish();
        }
    }
}
