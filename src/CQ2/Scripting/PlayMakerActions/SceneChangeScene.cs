/*
 * PlayMaker action that queues a Change scene command for the given scene and camera transition.
 * It finishes without waiting for the change.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class SceneChangeScene : FsmStateAction
    {
        public CatQuest.Data.SceneData scene;
        public CatQuest.Data.CameraTransitionData transitionData;

        public override void OnEnter()
        {
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, scene, transitionData);
            Finish();
        }
    }
}
