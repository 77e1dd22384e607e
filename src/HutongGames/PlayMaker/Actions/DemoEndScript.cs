using DG.Tweening;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("CatQuest")]
    public class DemoEndScript : FsmStateAction
    {
        public CatQuest.Data.SceneData demoEndScene;
        public CatQuest.Data.CameraTransitionData transitionData;
        
        public override void OnEnter()
        {
            Bootstrap.StopGameSystems();
            Contexts.sharedInstance.audio.StopBGM(0.5f);
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, this.demoEndScene, this.transitionData);
        }
    }
}
