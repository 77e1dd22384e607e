/*
 * Unlocks the chest on the FSM's own object if it has a MonsterChestController; without one it
 * does nothing, and it finishes either way.
 */
using HutongGames.PlayMaker;
using CatQuest;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ChestUnlockChest : FsmStateAction
    {
        public override void OnEnter()
        {
            MonsterChestController controller = Fsm.GameObject.GetComponent<MonsterChestController>();
            if (controller != null)
                controller.UnlockChest();
            Finish();
        }
    }
}
