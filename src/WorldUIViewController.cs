/*
 * Manages screen-space UI attached to world entities, keeping the controllers in three
 * dictionaries keyed by entity. Buttons follow the trigger group's add and remove events. Health
 * bars follow monsters entering combat and end on leaving combat, death or despawn. A revive bar
 * and circle appear when a player's revive count reaches zero. Player arrows show only in
 * two-player mode with the HUD visible. Initialize must run before Execute, which is the per-frame
 * update. TearDown drops the subscriptions.
 */
using System.Collections.Generic;
using Entitas;
using I2.Loc;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest.Data;


public class WorldUIViewController :
	MonoBehaviour,
	IReviveCountListener,
	IReviveCountRemovedListener,
	IKilledListener,
	IDespawnedListener,
	IGameModeListener,
	IHUDVisibleListener,
	IInCombatModeRemovedListener
{

	private Dictionary<GameEntity, WorldUIButtonViewController> worldButtons = new Dictionary<GameEntity, WorldUIButtonViewController>();
	private Dictionary<GameEntity, WorldUIReviveBarViewController> reviveBars = new Dictionary<GameEntity, WorldUIReviveBarViewController>();
	private Dictionary<GameEntity, WorldUIHealthBarViewControllerV2> healthBars = new Dictionary<GameEntity, WorldUIHealthBarViewControllerV2>();

	private IGameObjectPoolService poolService;

	private GameObject worldButtonPrefab;
	private GameObject reviveBarPrefab;
	private GameObject healthBarPrefab;
	private GameObject playerArrowPrefab;
	private GameObject reviveCirclePrefab;

	[SerializeField]
	private Canvas healthBarCanvas;

	private IGroup<GameEntity> triggerGroup;
	private IGroup<GameEntity> monstersInCombat;

	private bool showPlayerArrows;
	private WorldUIPlayerArrrowViewController p1Arrow;
	private WorldUIPlayerArrrowViewController p2Arrow;

	private WorldUIReviveCircleViewController reviveCircle;

	private float desiredHealthBarUIScale;

	public void Initialize()
	{
		poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value as UnityGameObjectPoolService;
		GameConfigData configData = Contexts.sharedInstance.config.gameConfig.value;
		worldButtonPrefab = configData.prefabs.worldButton;
		reviveBarPrefab = configData.prefabs.reviveBar;
		healthBarPrefab = configData.prefabs.healthBar;
		playerArrowPrefab = configData.prefabs.playerArrow;
		reviveCirclePrefab = configData.prefabs.reviveCircle;

		triggerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Trigger));
		triggerGroup.OnEntityAdded += TriggerGroup_OnEntityAdded;
		triggerGroup.OnEntityRemoved += TriggerGroup_OnEntityRemoved;

		// Both player entities are used without null checks, so both must exist when Initialize
		// runs.
		GameEntity e_p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		GameEntity e_p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
		e_p1.AddReviveCountListener(this);
		e_p1.AddReviveCountRemovedListener(this);

		e_p2.AddReviveCountListener(this);
		e_p2.AddReviveCountRemovedListener(this);

		monstersInCombat = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.InCombatMode));
		monstersInCombat.OnEntityAdded += MonstersInCombat_OnEntityAdded;

		// The arrows are taken before UpdatePlayerArrowVisibility, because that call fades them in
		// or out.
		p1Arrow = poolService.GetInstance<WorldUIPlayerArrrowViewController>(playerArrowPrefab);
		p2Arrow = poolService.GetInstance<WorldUIPlayerArrrowViewController>(playerArrowPrefab);

		Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
		Contexts.sharedInstance.gUI.hUDVisibleEntity.AddHUDVisibleListener(this);
		UpdatePlayerArrowVisibility();

		desiredHealthBarUIScale = Contexts.sharedInstance.config.cameraPreset.value.uiScales.healthBars;

		// Pre-initialize world button prefabs
		var pool = (UnityGameObjectPoolService)poolService;
		int count = pool.poolDatas.Count;
		for (int i = 0; i < count; i++)
		{
			UnityGameObjectPoolService.PoolData data = pool.poolDatas[i];
			if (data.prefab == worldButtonPrefab)
			{
				// Prewarms the button pool: every instance is parented to the world-button anchor
				// and then handed back. All instances are taken before any is returned, so
				// GetInstance cannot give back one already fetched in this loop.
				WorldUIButtonViewController[] viewControllers = new WorldUIButtonViewController[data.initialSize];
				for (int j = 0; j < data.initialSize; j++)
				{
					var instance = poolService.GetInstance<WorldUIButtonViewController>(worldButtonPrefab);
					instance.transform.SetParent(Contexts.sharedInstance.gUI.gUIBase.value.worldButtonAnchor);
					viewControllers[j] = instance;
				}

				for (int j = 0; j < data.initialSize; j++)
				{
					viewControllers[j].Destroy();
				}
			}
		}
	}

	public void Execute()
	{
		foreach (KeyValuePair<GameEntity, WorldUIButtonViewController> kvp in worldButtons)
		{
			WorldUIButtonViewController viewController = kvp.Value;
			GameEntity entity = kvp.Key;
			viewController.Execute();
		}

		foreach (KeyValuePair<GameEntity, WorldUIReviveBarViewController> kvp in reviveBars)
		{
			WorldUIReviveBarViewController viewController = kvp.Value;
			GameEntity entity = kvp.Key;
			viewController.Execute();
		}

		// Health bar scale is pushed only when the camera preset's value differs from the cached
		// one, not every frame.
		bool uiScaleChanged = desiredHealthBarUIScale != Contexts.sharedInstance.config.cameraPreset.value.uiScales.healthBars;
		if (uiScaleChanged)
		{
			desiredHealthBarUIScale = Contexts.sharedInstance.config.cameraPreset.value.uiScales.healthBars;
		}

		foreach (KeyValuePair<GameEntity, WorldUIHealthBarViewControllerV2> kvp in healthBars)
		{
			WorldUIHealthBarViewControllerV2 viewController = kvp.Value;
			GameEntity entity = kvp.Key;

			if (entity.hasPosition)
			{
				viewController.rectTransform.position = WorldToCanvasPoint(healthBarCanvas, entity.position.value);
			}

			if (uiScaleChanged)
			{
				viewController.UpdateScale(desiredHealthBarUIScale);
			}
		}

		if (showPlayerArrows)
		{
			// The arrows are bound to the current player entities and moved to their unit views
			// every frame while shown.
			GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
			GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

			p1Arrow.Initialize(p1);
			p2Arrow.Initialize(p2);

			p1Arrow.transform.position = p1.unitViewController.value.transform.position;
			p2Arrow.transform.position = p2.unitViewController.value.transform.position;
		}

		// Unity's bool conversion skips this when the circle is null or its object has been
		// destroyed.
		if (reviveCircle)
		{
			reviveCircle.Execute();
		}

	}

	private void TriggerGroup_OnEntityAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		ShowWorldButton(entity);
	}

	private void TriggerGroup_OnEntityRemoved(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		HideWorldButton(entity);
	}

	/// <summary>
	/// The type checks are not exclusive. If a trigger matches more than one, the later SetIcon
	/// call decides the icon.
	/// </summary>
	private void ShowWorldButton(GameEntity triggerEntity)
	{
		WorldUIButtonViewController viewController = poolService.GetInstance<WorldUIButtonViewController>(worldButtonPrefab);
		viewController.transform.localScale = Vector3.one * Contexts.sharedInstance.config.cameraPreset.value.uiScales.worldButton;
		viewController.position = triggerEntity.trigger.value.transform.position;
		viewController.HideText();

		PortalTrigger portalTrigger = triggerEntity.trigger.value as PortalTrigger;
		if (portalTrigger != null)
		{
			// The level text is shown only for entry portals whose destination has a level above
			// 0.
			if (!portalTrigger.isExitPortal && portalTrigger.destinationScene.GetLevel() > 0)
			{
				var gameState = Contexts.sharedInstance.gameState;
				int level = portalTrigger.destinationScene.GetLevel();
				viewController.ShowText(string.Format(ScriptLocalization.Script.LEVEL_FORMAT, level));
			}
			viewController.SetIcon(WorldUIButtonViewController.ButtonIcon.Cave);
		}

		CheckpointTrigger checkpointTrigger = triggerEntity.trigger.value as CheckpointTrigger;
		if (checkpointTrigger != null)
		{
			viewController.SetIcon(WorldUIButtonViewController.ButtonIcon.SaveStone);
		}

		ChestTrigger chestTrigger = triggerEntity.trigger.value as ChestTrigger;
		if (chestTrigger != null)
		{
			viewController.SetIcon(WorldUIButtonViewController.ButtonIcon.Chest);
		}

		Interactable interactable = triggerEntity.trigger.value as Interactable;
		if (interactable != null)
		{
			QuestGiver questGiver = interactable.GetComponent<QuestGiver>();
			if (questGiver != null)
			{
				int level = questGiver.questID.GetLevel();
				viewController.ShowText(string.Format(ScriptLocalization.Script.LEVEL_FORMAT, level));
			}

			viewController.SetInteractable(interactable.IsInteractable());
			viewController.SetIcon(WorldUIButtonViewController.ButtonIcon.Inspect);
		}

		viewController.SetKey(triggerEntity.trigger.value.requiredKey);

		// Dictionary.Add throws if the entity already has a button, so each trigger entity must be
		// added only once before it is removed.
		worldButtons.Add(triggerEntity, viewController);

		viewController.Show();
	}

	private void HideWorldButton(GameEntity triggerEntity)
	{
		WorldUIButtonViewController viewController;
		if (worldButtons.TryGetValue(triggerEntity, out viewController))
		{
			viewController.HideAndDestroy();
			worldButtons.Remove(triggerEntity);
		}
	}

	private void MonstersInCombat_OnEntityAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		WorldUIHealthBarViewControllerV2 viewController;
		// A monster that re-enters combat while it still has a bar keeps its existing one instead
		// of getting a second.
		if (!healthBars.TryGetValue(entity, out viewController))
		{
			viewController = poolService.GetInstance<WorldUIHealthBarViewControllerV2>(healthBarPrefab);
			viewController.Initialize(entity);
			healthBars.Add(entity, viewController);

			entity.AddInCombatModeRemovedListener(this);
			entity.AddKilledListener(this);
			entity.AddDespawnedListener(this);

			// Passing false keeps the prefab's local layout under the canvas instead of preserving
			// its world position.
			viewController.transform.SetParent(healthBarCanvas.transform, false);
		}
	}

	public void OnKilled(GameEntity entity)
	{
		TearDownHealthBar(entity);
	}

	public void OnDespawned(GameEntity entity)
	{
		TearDownHealthBar(entity);
	}

	public void TearDown()
	{
		worldButtons.Clear();
		healthBars.Clear();
		reviveBars.Clear();

		triggerGroup.OnEntityAdded -= TriggerGroup_OnEntityAdded;
		triggerGroup.OnEntityRemoved -= TriggerGroup_OnEntityRemoved;
		monstersInCombat.OnEntityAdded -= MonstersInCombat_OnEntityAdded;

		Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this, true);
		Contexts.sharedInstance.gUI.hUDVisibleEntity.RemoveHUDVisibleListener(this, false);

		p1Arrow.Destroy();
		p2Arrow.Destroy();

		if (reviveCircle != null)
		{
			reviveCircle.TearDown();
			reviveCircle = null;
		}
	}

	private void TearDownHealthBar(GameEntity entity)
	{
		WorldUIHealthBarViewControllerV2 healthBar;
		if (healthBars.TryGetValue(entity, out healthBar))
		{
			// The entry is removed first, so a second call from another listener for the same
			// entity finds nothing and does nothing.
			healthBars.Remove(entity);
			healthBar.Destroy();
			entity.RemoveKilledListener(this, true);
			entity.RemoveDespawnedListener(this, true);
		}
	}

	public void OnReviveCount(GameEntity entity, int value)
	{
		// Only one revive circle exists at a time. While it is active, a second player reaching
		// zero gets no bar or circle.
		if (value == 0 && reviveCircle == null)
		{
			WorldUIReviveBarViewController controller = poolService.GetInstance<WorldUIReviveBarViewController>(reviveBarPrefab);
			reviveBars.Add(entity, controller);
			controller.Initialize(entity);

			reviveCircle = poolService.GetInstance<WorldUIReviveCircleViewController>(reviveCirclePrefab);
			reviveCircle.Initialize(entity);
		}
	}

	public void OnReviveCountRemoved(GameEntity entity)
	{
		WorldUIReviveBarViewController controller;
		// The bar and circle are torn down only for the entity that created them, since only that
		// entity has a bar entry.
		if (reviveBars.TryGetValue(entity, out controller))
		{
			controller.TearDown();
			reviveBars.Remove(entity);
			reviveCircle.TearDown();
			reviveCircle = null;
		}
	}

	private void UpdatePlayerArrowVisibility()
	{
		bool isCoop = Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer;
		bool hudVisible = Contexts.sharedInstance.gUI.hUDVisible.value;
		showPlayerArrows = isCoop && hudVisible;

		if (showPlayerArrows)
		{
			p1Arrow.FadeIn();
			p2Arrow.FadeIn();
		}
		else
		{
			p1Arrow.FadeOut();
			p2Arrow.FadeOut();
		}
	}

	public void OnGameMode(GameStateEntity entity, GameMode value)
	{
		UpdatePlayerArrowVisibility();
	}

	public void OnHUDVisible(GUIEntity entity, bool isVisible)
	{
		UpdatePlayerArrowVisibility();
	}

	public void OnInCombatModeRemoved(GameEntity entity)
	{
		TearDownHealthBar(entity);
	}

	/// <summary>
	/// The point goes to screen space through the game camera, then back into world space through
	/// the canvas's own camera. The bar then lands where the entity appears on screen.
	/// </summary>
	public Vector3 WorldToCanvasPoint(Canvas canvas, Vector3 worldPoint)
	{
		Vector3 viewportPoint = ProCamera2D.Instance.GameCamera.WorldToScreenPoint(worldPoint);
		return canvas.worldCamera.ScreenToWorldPoint(viewportPoint);
	}
}
