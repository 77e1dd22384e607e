/*
 * Grants the reward at the end of a mod run, then moves the PlayMaker FSM on with "YES", or with
 * "NO" when there is nothing to grant. The reward and rolled item are kept in fields from
 * ResolveRewards until the player picks a save. The flow is ResolveMewGame, then ResolveRewards,
 * then ItemAck once the item popup is acknowledged, then either SelectedSavedSlotToGive or
 * ClosedSavedGameSlotUI.
 */
using CatQuest.Data;
using CatQuest.Utilities;
using UnityEngine;

namespace CatQuest.Game.MewGame
{
	public class MewGameEpilogueHandler : MonoBehaviour
	{
		private PlayMakerFSM fsmRef;

		private SavedGameSlotSelectViewController savedSlotSelect;

		private MewGameReward currentReward;

		private EquipmentItemData currentItem;

		[SerializeField]
		private SoundData giveRewardSFX;

		[SerializeField]
		private GameObject savedSlotSelectPrefab;

		public void ResolveMewGame()
		{
			// The FSM is fetched here, so ResolveMewGame must run before any path that sends it an
			// event.
			fsmRef = GetComponent<PlayMakerFSM>();
			// Grants only in a mod run with info present whose reward has not been received yet.
			if (Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.hasMewGameInfo && Contexts.sharedInstance.gameState.mewGameInfo.info != null && !Contexts.sharedInstance.gameState.mewGameInfo.info.receivedRewards)
			{
				ResolveRewards();
			}
			else
			{
				fsmRef.SendEvent("NO");
			}
		}

		private void ResolveRewards()
		{
			GameStateContext gameState = Contexts.sharedInstance.gameState;
			// Unlike the select panel's preview, this uses the save's New Game Plus level.
			currentReward = MewGameConstants.GetRewardObject(gameState.mewGameFlags.value, gameState.newGamePlusLevel.value);
			currentItem = MewGameConstants.RollEquipment(currentReward);
			// Pushes the UI input state, which both closing paths pop.
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.getItem);
			// Half-pauses while the item popup shows; ItemAck unpauses.
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
			Contexts.sharedInstance.gUI.gUIBase.value.ShowItemCentered(currentItem, currentReward.rewardLevel, currentReward.rewardLevel, ItemAck);
		}

		private void ItemAck()
		{
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			savedSlotSelect = Object.Instantiate(savedSlotSelectPrefab).GetComponent<SavedGameSlotSelectViewController>();
			savedSlotSelect.MyCanvasGroup.alpha = 0f;
			Canvas.ForceUpdateCanvases();
			// Only non-empty slots can be picked to receive the item.
			savedSlotSelect.SetMode(SavedGameSlotSelectViewController.Mode.SelectNonEmpty, SavedGameSlotSelectViewController.ExcludeSlotType.None);
			savedSlotSelect.SetSelectedCallback(SelectedSavedSlotToGive);
			savedSlotSelect.SetClosedCallback(ClosedSavedGameSlotUI);
			savedSlotSelect.Show();
			Contexts.sharedInstance.input.ShowCursor();
		}

		/// <summary>
		/// Closing without a pick grants nothing and leaves receivedRewards unset.
		/// </summary>
		private void ClosedSavedGameSlotUI()
		{
			// Cleared first so a second close, or a selection, cannot pop again while the panel is
			// fading out.
			savedSlotSelect.SetClosedCallback(null);
			savedSlotSelect.SetSelectedCallback(null);
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.input.HideCursor();
			savedSlotSelect.Hide(delegate
			{
				fsmRef.SendEvent("YES");
			});
		}

		private void SelectedSavedSlotToGive(SavedGame savedGame)
		{
			// Cleared first so a second selection cannot grant the item twice, nor a close pop
			// again, while the panel is fading out.
			savedSlotSelect.SetSelectedCallback(null);
			savedSlotSelect.SetClosedCallback(null);
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.input.HideCursor();
			SavedGameComponent currentSavedGame = Contexts.sharedInstance.gameState.savedGame;
			// When the chosen save is the running game, the item goes through a command to the
			// live state and, for New Game Plus, is also added to its obtained list; any other
			// save is edited directly.
			if (currentSavedGame.value.IsSameSavedGame(savedGame))
			{
				Contexts.sharedInstance.gameState.CreateAddEquipmentCommand(currentItem, currentReward.rewardLevel);
				if (savedGame.isNewGamePlus)
				{
					EquipmentHelper.AddEquipmentToList(currentItem, currentReward.rewardLevel, savedGame.newGamePlusInfo.equipmentObtained);
				}
			}
			else
			{
				EquipmentHelper.AddEquipmentToSavedGame(savedGame, currentItem, currentReward.rewardLevel);
			}
			// Saves the chosen slot, then marks the reward received and saves the running game, so
			// a later ResolveMewGame sends "NO".
			savedGame.Save();
			Contexts.sharedInstance.gameState.mewGameInfo.info.receivedRewards = true;
			Contexts.sharedInstance.gameState.SaveGame();
			Contexts.sharedInstance.audio.StopBGM(0.5f);
			Contexts.sharedInstance.audio.CreateSFX(giveRewardSFX);
			savedSlotSelect.Hide(delegate
			{
				fsmRef.SendEvent("YES");
			});
		}
	}
}
