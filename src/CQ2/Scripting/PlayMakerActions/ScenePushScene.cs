/*
 * PlayMaker action that queues a Push scene command for the given scene and camera transition,
 * then finishes without waiting for the push.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ScenePushScene : FsmStateAction
    {
        public CatQuest.Data.SceneData scene;
        public CatQuest.Data.CameraTransitionData transitionData;

        public override void OnEnter()
        {
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Push, scene, transitionData);
            Finish();
        }
    }
}
