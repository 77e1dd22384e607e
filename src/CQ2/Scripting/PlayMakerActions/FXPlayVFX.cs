/*
 * Spawns the assigned visual effect at a transform, at a game object's position, or at both, and
 * finishes at once.
 */
using HutongGames.PlayMaker;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class FXPlayVFX : FsmStateAction
    {
        [RequiredField]
        public VFXData vfx;

        public FsmGameObject position;

        [ObjectType(typeof(Transform))]
        public FsmObject transformObject;

        public override void OnEnter()
        {

            // The two sources are checked independently, so setting both spawns two effects and
            // setting neither spawns none.
            if (transformObject.Value != null)
                Contexts.sharedInstance.game.CreateVFX(vfx, (transformObject.Value as Transform).position);
            if (position.Value != null)
                Contexts.sharedInstance.game.CreateVFX(vfx, position.Value.transform.position);
            Finish();
        }

        public override void Reset()
        {
            vfx = null;
            position = null;
        }
    }
}
