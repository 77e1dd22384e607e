/*
 * Calls ScriptingUtils.TriggersOff when the state is entered and finishes. OnLoad calls it too,
 * without finishing.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class PlayerTriggerOff : CQFsmStateAction
    {
        public override void OnEnter ( )
        {
            ScriptingUtils.TriggersOff();
            Finish();
        }

        public override void OnLoad ( )
        {
            ScriptingUtils.TriggersOff();
        }
    }
}
