/*
 * Plays a particle system preset by creating a framework command with it, then finishes at once.
 */
using HutongGames.PlayMaker;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ParticlesChangePreset : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(ParticleSystemPreset))]
        public FsmObject preset;

        public override void Reset()
        {
            preset = null;
        }

        public override void OnEnter()
        {
            // RawValue is cast with as, so an object of any other type is passed as null.
            Contexts.sharedInstance.framework.CreatePlayParticleSystemPresetCommand(preset.RawValue as ParticleSystemPreset);
            Finish();
        }
    }
}
