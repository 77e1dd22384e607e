/*
 * Calls the GUI base's ToggleInventory with the chosen tab and finishes immediately.
 */
using CatQuest;
using CatQuest.Data;
using HutongGames.PlayMaker;
using JetBrains.Annotations;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class GUIOpenInventory : FsmStateAction
    {
        public InventoryTabType tabType;

        public override void OnEnter()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(tabType);
            Finish();
        }
    }
}
