/*
 * PlayMaker action that queues a Pop scene command, passing null for the scene along with the
 * chosen camera transition, and finishes right away.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ScenePopScene : FsmStateAction
    {
        public CatQuest.Data.CameraTransitionData transitionData;

        public override void OnEnter()
        {
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Pop, null, transitionData);
            Finish();
        }
    }
}
