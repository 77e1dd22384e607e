/*
 * Passes the chosen sprite to the camera service as the foreground image and finishes at once;
 * after Reset the sprite is null until one is assigned.
 */
using HutongGames.PlayMaker;
using CatQuest;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraSetForeground : FsmStateAction
    {
        public Sprite sprite = null;

        public override void OnEnter()
        {
            Contexts.sharedInstance.framework.cameraService.value.SetForegroundImage(sprite);
            Finish();
        }

        public override void Reset()
        {
            sprite = null;
        }
    }
}
