/*
 * Gives an equipment item at a set level, with the level raised by the New Game Plus formula when
 * that mode is on. The change is recorded for undo only when isQuest is set, and it is applied in
 * both cases.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;
using CatQuest.Data;
using CatQuest;

namespace CQ2.Scripting.PlayMakerActions
{
	
	[ActionCategory ("CatQuest")]
    public class GameStateAddItem :  CQFsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(EquipmentItemData))]
		public FsmObject itemDataObject;
        EquipmentItemData itemData { get { return itemDataObject.RawValue as EquipmentItemData; } }

        /// <summary>
        /// The base level. Under New Game Plus it is only the input to
        /// Formula.NewGamePlusQuestItemReward.
        /// </summary>
        public FsmInt level = 1;

		public override void OnEnter ()
		{	
			Add();

			Finish ();
		}

		void Add()
        {
			int itemLevel = level.Value;

            GameStateContext gameState = Contexts.sharedInstance.gameState;
			if (gameState.isNewGamePlus)
			{
				itemLevel = Formula.NewGamePlusQuestItemReward(itemLevel, gameState.newGamePlusLevel.value);
			}

            GameStateAddEquipmentChange change = new GameStateAddEquipmentChange(itemData, itemLevel);

            // Recording comes before Apply, so the undo log holds the change before it takes
            // effect.
            if (isQuest)
            {
                GameStateUndo.Record(change);
            }

            change.Apply();
        }
	}
}
