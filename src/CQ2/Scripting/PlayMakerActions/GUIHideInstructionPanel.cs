/*
 * Hides the instruction panel on entry and through the Load and Resume hooks, so it is hidden
 * again whenever those fire. OnEnter finishes at once.
 */
using HutongGames.PlayMaker;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class GUIHideInstructionPanel : CQFsmStateAction
    {
        public override void OnEnter()
        {
            Hide();
            Finish();
        }

        public override void OnLoad()
        {
            Hide();
        }

        private void Hide()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.HideInstruction();
        }

        public override void OnResume()
        {
            Hide();
        }
    }
}
