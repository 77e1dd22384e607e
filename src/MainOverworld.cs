/*
 * Sets up the main overworld scene and runs its opening sequence. Awake registers world objects
 * with the world context, prepares object pools and starts the game systems. When a save exists,
 * Awake loads it and writes back the New Game Plus, Mew Game and difficulty values it read
 * beforehand. Start gives both players unit data and spawn commands at the checkpoint and hooks
 * two listeners. Player 1's spawn starts a camera pan whose callbacks restore the players, play a
 * wake animation and finally hand control and quests to the player, while the scene transition
 * start begins the music. OnDestroy stops the systems and resets the world context.
 */
using System;
using CatQuest.Data;
using DG.Tweening;
using Entitas;
using UnityEngine;

using SpellData = CatQuest.Data.SpellData;

using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Core;

public class MainOverworld : MonoBehaviour, ISpawnedListener, ITransitionEnterStartedListener
{
	public Transform p1SpawnPoint;
	public Transform p2SpawnPoint;

	/// <summary>
	/// Camera Z at scene start and after the pan; with the defaults the camera moves 2.5 units,
	/// from -6 to -3.5, over cameraPanDuration seconds.
	/// </summary>
	public float cameraStartZ = -6f;
	public float cameraEndZ   = -3.5f;
	public float cameraPanDuration = 3f;

	public UnitData p1UnitData;
	public UnitData p2UnitData;

	public QuestID firstMainQuest;

	[Header("[ Infinity Dungeon ]")]
	public KeyID lionCave;

	[Header("[ New Game Plus ]")]
	public QuestID newGamePlusFirstMainQuest;

	[Header("[ Mew Game ]")]
	public QuestID mewGameFirstMainQuest;

	[Header("World References")]
	[SerializeField] Water water;
	[SerializeField] SunrayFader sunrayFader;
	[SerializeField] MinimapFaderManager minimapFaderManager;
	[SerializeField] CloudFaderManager cloudFaderManager;

	// Cache
	GameStateContext gameStateContext;
	AudioContext     audioContext;

	void Awake()
	{
		var worldContext = Contexts.sharedInstance.world;

		worldContext.SetWater(water);
		worldContext.SetSunrayFader(sunrayFader);
		worldContext.SetMinimapFaderManager(minimapFaderManager);
		worldContext.SetCloudFaderManager(cloudFaderManager);

		Contexts.sharedInstance.framework.gameObjectPoolService.value.InitializePools();

		gameStateContext = Contexts.sharedInstance.gameState;
		audioContext     = Contexts.sharedInstance.audio;

		Debug.Log("MAINOVERWORLD AWAKE");

		// Game systems start before the save is loaded, and InitializeAfterLoad runs only after
		// all the save adjustments below.
		Bootstrap.StartGameSystems();
		
		if (gameStateContext.hasSavedGame)
        {
			// Captured before LoadGame so they can be written back after it; only the New Game
			// Plus, Mew Game and zero-play-time branches below restore them.
			var isNewGamePlus         = gameStateContext.isNewGamePlus;
			var newGamePlusLevel      = gameStateContext.newGamePlusLevel.value;
			var isMewGame             = gameStateContext.isMewGame;
			var mewGameFlags          = gameStateContext.mewGameFlags.value;
			var mewGameInfo           = gameStateContext.mewGameInfo.info;
			var gameDifficulty        = gameStateContext.gameDifficulty.value;
			gameStateContext.LoadGame();

			// New Game Plus
			if (!isMewGame && isNewGamePlus)
            {
				// Retore preserved values
				gameStateContext.isNewGamePlus = isNewGamePlus;
				gameStateContext.newGamePlusLevel.value = newGamePlusLevel;

				// The checkpoint is moved to this scene's spawn points before progress is cleared
				// and saved, so the New Game Plus run starts there.
				gameStateContext.ReplaceCheckpoint(p1SpawnPoint.position, p2SpawnPoint.position, true);								
				gameStateContext.ClearProgressForNewGamePlus();
				SavedGameHelper.SavePlayerProgressOnly(gameStateContext);
            }

			// Runs for every loaded save, not only New Game Plus; progress is saved again only
			// when the call returns true.
			if (gameStateContext.NGPlusCheckAndAddInfinityDungeon(lionCave))
            {
				SavedGameHelper.SavePlayerProgressOnly(gameStateContext);
            }

			// A Mew Game takes this branch instead of the one above, even with New Game Plus set,
			// so progress clearing for that case happens here, with the NakedPaws flag adjusting
			// the save after it.
			if (isMewGame)
            {
				gameStateContext.isMewGame = isMewGame;
				gameStateContext.mewGameFlags.value = mewGameFlags;
				gameStateContext.mewGameInfo.info = mewGameInfo;
				gameStateContext.isNewGamePlus = isNewGamePlus;
				gameStateContext.newGamePlusLevel.value = newGamePlusLevel;
				gameStateContext.ReplaceCheckpoint(p1SpawnPoint.position, p2SpawnPoint.position, true);
				if (isNewGamePlus)
				{
					gameStateContext.ClearProgressForNewGamePlus();
					if (mewGameFlags.HasFlag(MewGameFlags.NakedPaws))
					{
						SavedGameHelper.UpdateSavedGameForNakedPaws(gameStateContext);
                    }
				}

				SavedGameHelper.SavePlayerProgressOnly(gameStateContext);
            }
			
			// Detect saves where the game difficulty was not saved.
			if (gameStateContext.savedGame.value.metadata.playTime == TimeSpan.Zero)
            {
				// Restore
				gameStateContext.gameDifficulty.value = gameDifficulty;

				// Save
				gameStateContext.ReplaceCheckpoint(p1SpawnPoint.position, p2SpawnPoint.position, true);
				SavedGameHelper.SavePlayerProgressOnly(gameStateContext);
			}
		}

		Bootstrap.InitializeAfterLoad();

		// Music stays suppressed until OnTransitionEnterStarted clears this flag.
		audioContext.isSuppressBGM = true;
	}

	void Start()
	{
		// The follow camera stays disabled during the opening pan and is re-enabled only when
		// player 1's wake animation ends.
		ProCamera2D.Instance.enabled = false;
		ProCamera2D.Instance.GameCamera.transform.SetLocalZ(cameraStartZ);

		var p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		var p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

		// Data
		p1Entity.AddUnit(p1UnitData);
		p1Entity.isMovable = true;

		p2Entity.AddUnit(p2UnitData);
		p2Entity.isMovable = true;

		// Position
		p1Entity.AddSpawnCommand(gameStateContext.level.value, gameStateContext.checkpoint.p1position, Vector2.right, 0f);
		// Both players spawn on the saved level at their own checkpoint position; player 1 faces
		// right and player 2 faces left.
		p2Entity.AddSpawnCommand(gameStateContext.level.value, gameStateContext.checkpoint.p2position, Vector2.left, 0f);

		// Start the cinematic when the players have spawned.
		p1Entity.AddSpawnedListener(this);

		// Determine the environment
		Contexts.sharedInstance.gameState.ReplaceEnvironment(
			ScriptingUtils.GetEnvironment(
				gameStateContext.checkpoint.p1position, 
				gameStateContext.checkpoint.p2position, 
				SceneType.Overworld));

		// The world grid is centered midway between the two checkpoint positions, so (0, 0) and
		// (4, 2) give (2, 1); OnWakeAnimEnd removes this position again.
		Vector3 position = (gameStateContext.checkpoint.p1position + gameStateContext.checkpoint.p2position) / 2f;
		Contexts.sharedInstance.worldGrid.ReplaceWorldGridActivePosition(position);

		// Play BGM when the scene is visible
		Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterStartedListener(this);
	}

	void ISpawnedListener.OnSpawned(GameEntity entity)
	{
		entity.RemoveSpawnedListener();
		// OnStart fires as the tween begins and OnComplete after cameraPanDuration, splitting
		// player setup into a frozen pose during the pan and animation afterwards.
		ProCamera2D.Instance.GameCamera.transform
			.DOLocalMoveZ(cameraEndZ, cameraPanDuration, snapping:false)
			.OnStart(OnPanDownStart)
			.OnComplete(OnPanDownComplete);
	}

	void OnPanDownStart()
	{
		// Input is none for the whole cinematic and is set back to world input only in
		// OnWakeAnimEnd.
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
		Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(false);

		gameStateContext.EquipItems();

		// Restore players' health, mana, defence
		var p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		var p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

		// Health and defence are refilled from their max getters, while mana uses the stat value
		// directly.
		p1Entity.ReplaceHealth(p1Entity.GetMaxHealth());
		p1Entity.ReplaceMana(p1Entity.stats.mana.Value);
		p1Entity.ReplaceDefence(p1Entity.GetMaxDefence());

		p2Entity.ReplaceHealth(p2Entity.GetMaxHealth());
		p2Entity.ReplaceMana(p2Entity.stats.mana.Value);
		p2Entity.ReplaceDefence(p2Entity.GetMaxDefence());

		p1Entity.unitViewController.value.SetAnimatorState(Constants.AnimatorHash.WakeState);
		// Speed zero holds both players on the wake pose until OnPanDownComplete sets it back to
		// one.
		p1Entity.unitViewController.value.SetAnimatorSpeed(0f);

		p2Entity.unitViewController.value.SetAnimatorState(Constants.AnimatorHash.WakeState);
		p2Entity.unitViewController.value.SetAnimatorSpeed(0f);
	}

	void OnPanDownComplete()
	{
		var p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		var p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

		// Start Animations
		p1Entity.unitViewController.value.SetAnimatorSpeed(1f);
		p2Entity.unitViewController.value.SetAnimatorSpeed(1f);
		// Only player 1's wake animation end is awaited to continue the sequence.
		p1Entity.unitViewController.value.model.animationEventHandler.OnWakeAnimEnd.AddOnce(OnWakeAnimEnd);

		Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(true);

		if (Contexts.sharedInstance.gameState.isMewGame)
		{
			// Give Player 1's Flame Purr and Player 2's Freeze Paw
			var gameData       = Contexts.sharedInstance.config.gameConfig.value;
			
			SpellData flamePurr  = gameData.spellDataReferences.flamepurr;
			// Each spell is added and equipped only when missing, so a Mew Game that already has
			// it is not given it again; Flame Purr goes to the cat's first slot and Freeze Paw to
			// the dog's.
			if(!gameStateContext.HasSpell(flamePurr)) 
			{
				gameStateContext.CreateAddSpellCommand(flamePurr, 1);
				gameStateContext.CreateEquipSpellCommand(flamePurr, Owner.Cat, slotIndex:0);
			}

			SpellData freezePaw  = gameData.spellDataReferences.freezepaw;
			if(!gameStateContext.HasSpell(freezePaw)) 
			{
				gameStateContext.CreateAddSpellCommand(freezePaw, 1);
				gameStateContext.CreateEquipSpellCommand(freezePaw, Owner.Dog, slotIndex:0);
			}

			SavedGameHelper.SaveSpellsOnly(gameStateContext);
		}
    }

	void OnWakeAnimEnd()
	{
		ProCamera2D.Instance.enabled = true;
		
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);

		// A quest already current takes priority. Otherwise the three checks below are mutually
		// exclusive on the New Game Plus and Mew Game flags, so at most one start quest is chosen.
		// Each check is skipped when its quest is unset or already completed.
		if (gameStateContext.currentQuest.questID != null)
		{
			Contexts.sharedInstance.quest.StartQuest(gameStateContext.currentQuest.questID);
		}
		else
		{
			var isNewGamePlus = Contexts.sharedInstance.gameState.isNewGamePlus;
            var isMewGame = Contexts.sharedInstance.gameState.isMewGame;

			if (firstMainQuest != null && !isNewGamePlus && !isMewGame && !Contexts.sharedInstance.quest.GetEntityWithQuestID(firstMainQuest).isQuestCompleted)
			{
				Contexts.sharedInstance.quest.StartQuest(firstMainQuest);
			}

            // New Game Plus start quests
            if (newGamePlusFirstMainQuest != null && isNewGamePlus && !isMewGame && !Contexts.sharedInstance.quest.GetEntityWithQuestID(newGamePlusFirstMainQuest).isQuestCompleted)
            {
                Contexts.sharedInstance.quest.StartQuest(newGamePlusFirstMainQuest);
            }

			// Mew Game start quests
            if (mewGameFirstMainQuest != null && isMewGame && !Contexts.sharedInstance.quest.GetEntityWithQuestID(mewGameFirstMainQuest).isQuestCompleted)
            {
                Contexts.sharedInstance.quest.StartQuest(mewGameFirstMainQuest);
            }
        }
        
		// Sync player zoom after player 2 sets another zoom level.
		ProCamera2D.Instance.RecalculateTargetsMidPoint();
		
		// The grid position set in Start is dropped once control passes to the player.
		if (Contexts.sharedInstance.worldGrid.hasWorldGridActivePosition)
		{
			Contexts.sharedInstance.worldGrid.RemoveWorldGridActivePosition();
		}
	}

    void OnDestroy()
    {
		// A failure stopping the systems is logged, so the world context reset below still runs.
		try {
            Bootstrap.StopGameSystems();
        } catch (Exception e) {
            Debug.LogFormat(e.ToString(), gameObject);
        }

		Contexts.sharedInstance.world.Reset();
	}

	void ITransitionEnterStartedListener.OnTransitionEnterStarted(FrameworkEntity entity)
	{
		// Removes this listener on its first call, then lifts the BGM suppression set in Awake.
		entity.RemoveTransitionEnterStartedListener(this, removeComponentWhenEmpty:true);
		audioContext.isSuppressBGM = false;

		var environmentBGM = Contexts.sharedInstance.config.gameConfig.value.sounds.environmentSpecificOverworld;
		var ambient        = Contexts.sharedInstance.config.gameConfig.value.sounds.overworldAmbience;
		
		if (gameStateContext.currentQuest.questID != null)
		{
			var currentQuest = Contexts.sharedInstance.quest.GetEntityWithQuestID(gameStateContext.currentQuest.questID); 
			// The current quest's controller loads its own music before the environment BGM and
			// ambience are created.
			currentQuest.questController.value.LoadQuestMusic();
		}

		audioContext.CreateBGM(environmentBGM, 0);
        audioContext.CreateAmbient(ambient, 0);

		var environment = Contexts.sharedInstance.gameState.environment.value;
		// The environment chosen in Start is passed in its string form.
		audioContext.ReplaceChromaIdleAnimationName(environment.ToString());
    }
}
