/*
 * Empty action base: OnEnter does nothing, never calls Finish, and has no ActionCategory
 * attribute.
 */
using HutongGames.PlayMaker;
using CatQuest;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    public class GUIActionBase : FsmStateAction
    {
        public override void OnEnter()
        {
        }
    }
}
