/*
 * Drives the in-game HUD: the player 1 panel, an AI health and defence bar in single player or a
 * second player panel in two player, portraits, the quest hint, the inventory button and
 * touch-only swap and skill controls. Initialize must run before any listener callback. It looks
 * up the cat (player id 0) and dog (player id 1), subscribes this object to player-id, game-mode
 * and input-type changes, and caches the canvas groups that the fades use. On a role swap or a
 * mode change, it moves the UI listeners between entities, resets the portraits and re-pushes
 * component values so the newly bound widgets redraw.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class HUDController :
	MonoBehaviour,
	IGameModeListener,
	IPlayerIdListener,
	IAnyInputSystemTypeListener
{
	public PlayerWorldPanel player1WorldPanel;
	public PlayerWorldPanel player2WorldPanel;
	public FillBar aiHPBar;
	public DefBar aiDefBar;
	[SerializeField]
	private HUDQuestHintViewController questHintViewController;
	public Sprite player1Face;
	public Sprite player2Face;
	public Image playerAIFace;
	public UIButtonViewController mobileSwapButton;
	public SkillUI skillUI;
	/// <summary>
	/// Seconds the skill ring stops following its position after a swap button press.
	/// </summary>
	public float swapDelay;
	public bool player1IsCat;

	/// <summary>
	/// Raised by OnPlayerId after listeners are rebound; the skill UI subscribes to it only while
	/// touch controls are wired.
	/// </summary>
	public Action swapOccurred;

	public float hpDisplayFadeDuration;

	public CanvasGroup canvasGroup;

	public Button inventoryButton;

	public HUDButtonHintViewController player1Hint;
	
	public HUDButtonHintViewController player2Hint;

	/// <summary>
	/// Looked up once by player id in Initialize and kept as fixed references; which one is player
	/// 1 is worked out later from previous and isPlayer1Cat.
	/// </summary>
	GameEntity cat;
	GameEntity dog;
	/// <summary>
	/// The entity that held player id 0 at the last handled swap; OnPlayerId compares against it so
	/// only a real change rebinds listeners.
	/// </summary>
	GameEntity previous;
	GameMode mode;
	/// <summary>
	/// Guards touch wiring so handlers are added once and removed only if added; Initialize,
	/// TearDown and the input-type callback all read and set it.
	/// </summary>
	bool touchControlsWired;

	CanvasGroup aiHpCanvasGroup;
	CanvasGroup player2WorldPanelCanvasGroup;

	[SerializeField]
	RectTransform topLeftGroup;

	[SerializeField]
	RectTransform topRightGroup;

	public void Initialize()
	{
		aiHpCanvasGroup = aiHPBar.GetComponent<CanvasGroup>();
		player2WorldPanelCanvasGroup = player2WorldPanel.GetComponent<CanvasGroup>();

		cat = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		cat.AddPlayerIdListener(this);
		dog = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
		dog.AddPlayerIdListener(this);
		previous = cat;

		Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
		mode = Contexts.sharedInstance.gameState.gameMode.value;

		player1WorldPanel.Initialize();
		player2WorldPanel.Initialize();

		// This first binding treats the cat as player 1; the dog feeds the AI bars in single
		// player or the second panel in two player.
		player1WorldPanel.RegisterPlayerListeners(cat);
		if(mode == GameMode.SinglePlayer)
		{
			dog.AddHealthListener(aiHPBar);
			dog.AddDefenceListener(aiDefBar);
		}
		else if(mode == GameMode.TwoPlayer)
		{
			player2WorldPanel.RegisterPlayerListeners(dog);
		}

		SetPortraits();
		SetVisiblePlayerPanels();

		questHintViewController.Initialize();

		Contexts.sharedInstance.input.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);

		if(Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch)
		{
			touchControlsWired = true;
			mobileSwapButton.AddButtonPressed(OnSwapButtonPressed);
			skillUI.gameObject.SetActive(true);
			skillUI.updateRingPosition = true;
			skillUI.Initialize();
			swapOccurred += skillUI.OnSwapOccurred;
			skillUI.onSkillUIClose.AddListener(RevertPlayer1PanelOrder);
			skillUI.onSkillUIOpen.AddListener(PlacePlayer1PanelAboveSkillUI);
		}
		else
		{
			skillUI.gameObject.SetActive(false);
		}

		inventoryButton.OnPointerClickAsRelay().AddListener(OnInventoryButtonPressed);

		if (Contexts.sharedInstance.gUI.gUIBase.value.isSmallDevice)
		{
			inventoryButton.transform.localScale = Vector3.one;
		}
		else
		{
			inventoryButton.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		}
		
		inventoryButton.GetComponentInChildren<ButtonHint>(true).UpdateView(-1);
	}

	public void OnGameMode(GameStateEntity entity, GameMode mode)
	{
		if (this.mode == mode)
		{
			return;
		}

		this.mode = mode;

		SetPortraits();
		SetVisiblePlayerPanels();

		// The AI or second player is whichever entity is not player 1.
		GameEntity aiEntity = Contexts.sharedInstance.gameState.isPlayer1Cat ? dog : cat;

		// Moves the second entity's listeners between the second panel and the AI bars, so only
		// the widgets of the current mode follow it.
		if(mode == GameMode.SinglePlayer)
		{
			player2WorldPanel.UnregisterPlayerListeners(aiEntity);
			aiEntity.AddHealthListener(aiHPBar);
			aiEntity.AddDefenceListener(aiDefBar);
		}
		else
		{
			player2WorldPanel.RegisterPlayerListeners(aiEntity);
			aiEntity.RemoveHealthListener(aiHPBar);
			aiEntity.RemoveDefenceListener(aiDefBar);
		}

		RefreshDisplay();
	}

	public void SetVisiblePlayerPanels()
	{
		if(mode == GameMode.SinglePlayer)
		{
			playerAIFace.DOKill();
			playerAIFace.gameObject.SetActive(true);
			playerAIFace.DOFade(1, hpDisplayFadeDuration);
			
			aiHpCanvasGroup.DOKill();
			aiHPBar.gameObject.SetActive(true);
			aiHpCanvasGroup.DOFade(1, hpDisplayFadeDuration);

			player2WorldPanelCanvasGroup.DOKill();
			// The panel is deactivated only when its fade-out completes, so it stays visible while
			// fading; the DOKill before each fade stops an older OnComplete from deactivating an
			// object the other mode has just shown.
			player2WorldPanelCanvasGroup.DOFade(0, hpDisplayFadeDuration).OnComplete(delegate
			{
				player2WorldPanel.gameObject.SetActive(false);
			});
		}
		else if(mode == GameMode.TwoPlayer)
		{
			playerAIFace.DOKill();
			playerAIFace.DOFade(0, hpDisplayFadeDuration).OnComplete(delegate
			{
				playerAIFace.gameObject.SetActive(false);
			});
			
			aiHpCanvasGroup.DOKill();
			aiHpCanvasGroup.DOFade(0, hpDisplayFadeDuration).OnComplete(delegate
			{
				aiHPBar.gameObject.SetActive(false);
			});

			player2WorldPanelCanvasGroup.DOKill();
			player2WorldPanel.gameObject.SetActive(true);
			player2WorldPanelCanvasGroup.DOFade(1, hpDisplayFadeDuration);
		}
	}

	public void OnPlayerId(GameEntity entity, int value)
	{
		GameStateContext gameState = Contexts.sharedInstance.gameState;
		// After game over, id changes are ignored and the HUD keeps its last bindings.
		if (gameState.gameOver.value)
		{
			return;
		}

		GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		// Rebinding happens only when the player 1 entity differs from the last one seen, so a
		// second callback for the same swap finds previous already updated and does nothing.
		if(previous != playerEntity)
		{
			aiHPBar.animateFilling = false;
			aiDefBar.animateFilling = false;

			// isPlayer1Cat false means the dog now holds player 1, so the player 1 panel moves to
			// the dog and the cat gets the AI bars or the second panel.
			if (!gameState.isPlayer1Cat)
			{
				player1WorldPanel.UnregisterPlayerListeners(cat);
				player1WorldPanel.RegisterPlayerListeners(dog);

				if(mode == GameMode.SinglePlayer)
				{
					dog.RemoveHealthListener(aiHPBar);
					dog.RemoveDefenceListener(aiDefBar);
					cat.AddHealthListener(aiHPBar);
					cat.AddDefenceListener(aiDefBar);
				}
				else if(mode == GameMode.TwoPlayer)
				{
					player2WorldPanel.UnregisterPlayerListeners(dog);
					player2WorldPanel.RegisterPlayerListeners(cat);
				}
				
			}
			else
			{
				player1WorldPanel.UnregisterPlayerListeners(dog);
				player1WorldPanel.RegisterPlayerListeners(cat);

				if(mode == GameMode.SinglePlayer)
				{
					cat.RemoveHealthListener(aiHPBar);
					cat.RemoveDefenceListener(aiDefBar);
					dog.AddHealthListener(aiHPBar);
					dog.AddDefenceListener(aiDefBar);
				}
				else if(mode == GameMode.TwoPlayer)
				{
					player2WorldPanel.UnregisterPlayerListeners(cat);
					player2WorldPanel.RegisterPlayerListeners(dog);
				}
			}

			previous = playerEntity;

			SetPortraits();

			RefreshDisplay();
			 
			//inform swap listener
			if (swapOccurred != null)
			{
				swapOccurred();
			}
		}
	}

	/// <summary>
	/// Replacing each component with its own value fires the component listeners again, so widgets
	/// just bound to an entity redraw with current health, mana and defence without waiting for a
	/// real change.
	/// </summary>
	private void RefreshDisplay()
	{
		cat.ReplaceHealth(cat.health.value);
		cat.ReplaceMana(cat.mana.value);
		dog.ReplaceHealth(dog.health.value);
		dog.ReplaceMana(dog.mana.value);
		cat.ReplaceDefence(cat.defence.value);
		dog.ReplaceDefence(dog.defence.value);
		
		inventoryButton.GetComponentInChildren<ButtonHint>(true).UpdateView(-1);
	}

	void SetPortraits()
	{
		var gameState = Contexts.sharedInstance.gameState;

		Sprite aiSprite = null;
		// The player 1 panel shows player1Face when the cat is player 1, otherwise player2Face;
		// the other sprite goes to the AI face or the second panel, depending on mode.
		if (gameState.isPlayer1Cat)
		{
			player1WorldPanel.face.sprite = player1Face;
			aiSprite = player2Face;
		}
		else
		{
			player1WorldPanel.face.sprite = player2Face;
			aiSprite = player1Face;
		}

		if(mode == GameMode.SinglePlayer)
		{
			playerAIFace.sprite = aiSprite;
		}
		else if (mode == GameMode.TwoPlayer)
		{
			player2WorldPanel.face.sprite = aiSprite;
		}
	}

	public void ShowQuestHint(string text, bool isMainQuest)
	{
		questHintViewController.SetData(text, isMainQuest);
		questHintViewController.Show();
	}

	public void HideQuestHint()
	{
		questHintViewController.Hide();
	}

	public void TearDown()
	{
		if (touchControlsWired)
		{
			touchControlsWired = false;
			mobileSwapButton.RemoveButtonPressed(OnSwapButtonPressed);
			skillUI.TearDown();
			swapOccurred -= skillUI.OnSwapOccurred;
			skillUI.onSkillUIClose.RemoveListener(RevertPlayer1PanelOrder);
			skillUI.onSkillUIOpen.RemoveListener(PlacePlayer1PanelAboveSkillUI);
		}
		
		inventoryButton.OnPointerClickAsRelay().RemoveListener(OnInventoryButtonPressed);

		Contexts.sharedInstance.input.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
	}

	void OnSwapButtonPressed()
	{
		GameEntity cat = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		// The swap command carries a time 0.25 seconds after the time service's current time.
		cat.ReplaceSwapPlayerCommand(Contexts.sharedInstance.framework.timeService.value.time + 0.25f);
		// Ring position updates stop now and resume after swapDelay seconds through a one-shot
		// sequence.
		skillUI.updateRingPosition = false;
		Sequence updateSkillUIPositionSequence = DOTween.Sequence();
		updateSkillUIPositionSequence.AppendInterval(swapDelay).AppendCallback(delegate
		{
			skillUI.updateRingPosition = true;
		});
	}

	public void SetHUDVisibility(bool show, float duration = 0.5f)
	{
		inventoryButton.GetComponentInChildren<ButtonHint>(true).UpdateView(-1);
		
		canvasGroup.DOKill();
		// The fade waits two unscaled frame durations and runs on unscaled time, while raycast
		// blocking switches at once, so a hidden HUD stops taking clicks before its fade ends.
		canvasGroup.DOFade(show ? 1 : 0, duration).SetDelay(Time.unscaledDeltaTime*2).SetUpdate(true);
		canvasGroup.blocksRaycasts = show;
	}

	void OnInventoryButtonPressed(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
		}
	}

	void PlacePlayer1PanelAboveSkillUI()
	{
		// While the skill UI is open, the player 1 panel's canvas sorts one above it; closing
		// resets the order to 0.
		player1WorldPanel.canvas.sortingOrder = skillUI.canvas.sortingOrder + 1;
	}

	void RevertPlayer1PanelOrder()
	{
		player1WorldPanel.canvas.sortingOrder = 0;
	}

	void IAnyInputSystemTypeListener.OnAnyInputSystemType(InputEntity entity, InputSystemType value)
	{
		if (value == InputSystemType.Touch)
		{
			// Touch may already be wired up. Returning here keeps handlers
			// from being added twice.
			if (touchControlsWired)
			{
				return;
			}
			
			touchControlsWired = true;
			mobileSwapButton.AddButtonPressed(OnSwapButtonPressed);
			// Unlike Initialize, this path shows the skill UI only if at least one spell has been
			// attained.
			skillUI.gameObject.SetActive(Contexts.sharedInstance.gameState.spellsAttainedList.value.Count > 0);
			skillUI.updateRingPosition = true;
			skillUI.Initialize();
			swapOccurred += skillUI.OnSwapOccurred;
			skillUI.onSkillUIClose.AddListener(RevertPlayer1PanelOrder);
			skillUI.onSkillUIOpen.AddListener(PlacePlayer1PanelAboveSkillUI);
		}
		else
		{
			// Touch not wired up means there is nothing to tear down.
			if (!touchControlsWired)
			{
				return;
			}
			
			touchControlsWired = false;
			mobileSwapButton.RemoveButtonPressed(OnSwapButtonPressed);
			skillUI.gameObject.SetActive(false);
			skillUI.TearDown();
			swapOccurred -= skillUI.OnSwapOccurred;
			skillUI.onSkillUIClose.RemoveListener(RevertPlayer1PanelOrder);
			skillUI.onSkillUIOpen.RemoveListener(PlacePlayer1PanelAboveSkillUI);
		}
	}
}
