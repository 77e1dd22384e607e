/*
 * Hides the GUI base's full-screen image panel and finishes immediately.
 */
using HutongGames.PlayMaker;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class GUIHideFullscreenImagePanel : FsmStateAction
    {
        public override void OnEnter()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.HideFullscreenImagePanel();
            Finish();
        }
    }
}
