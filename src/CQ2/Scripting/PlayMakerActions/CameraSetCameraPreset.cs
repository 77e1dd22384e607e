/*
 * Applies a camera preset object through the camera service and finishes immediately.
 */
using HutongGames.PlayMaker;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class CameraSetCameraPreset : FsmStateAction
    {
        [ObjectType(typeof(CameraPreset))]
        public FsmObject preset = null;

        public override void Reset()
        {
            preset = null;
        }

        public override void OnEnter()
        {
            // The object is cast with as, so anything that is not a CameraPreset reaches SetPreset
            // as null.
            Contexts.sharedInstance.framework.cameraService.value.SetPreset(preset.Value as CameraPreset);
            Finish();
        }
    }
}
