/*
 * Starts the assigned background track through the audio context, with a fixed second argument of
 * 10, then finishes at once.
 */
using HutongGames.PlayMaker;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class FXPlayBGM : FsmStateAction
    {
        [RequiredField]
        public SoundData bgm;

        public override void OnEnter()
        {
            Contexts.sharedInstance.audio.CreateBGM(bgm, 10);
            Finish();
        }
    }
}
