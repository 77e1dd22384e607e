/*
 * Calls ScriptingUtils.TriggersOn when the state is entered and finishes. OnLoad calls it too,
 * without finishing.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class PlayerTriggerOn : CQFsmStateAction
    {
        public override void OnEnter ( )
        {
            ScriptingUtils.TriggersOn();
            Finish();
        }

        public override void OnLoad ( )
        {
            ScriptingUtils.TriggersOn();
        }
    }
}
