/*
 * Plays the assigned sound effect through the audio context and finishes immediately, without
 * waiting for the sound; Reset clears the sound.
 */
using HutongGames.PlayMaker;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class FXPlaySFX : FsmStateAction
    {
        [RequiredField]
        public SoundData sfx;

        public override void Reset()
        {
            sfx = null;
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.audio.CreateSFX(sfx);
            Finish();
        }
    }
}
