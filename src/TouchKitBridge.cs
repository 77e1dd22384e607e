/*
 * Turns TouchKit gestures into player input for the Entitas input context. A tap or drag sets a
 * move target or selects an enemy, a double tap makes the player roll, and a tap while control is
 * blocked spawns a feedback effect. Awake builds the recognizers and caches the marker scales.
 * Initialize registers the recognizers with TouchKit and subscribes to input-state and
 * input-system-type changes, and TearDown undoes both. Execute must run every frame: in the World
 * state it keeps a held touch steering the move target, follows the selected entity, hides stale
 * markers and redraws the path lines. TouchMoveRecognizer reports the begin, move and end of a
 * single tracked touch.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class TouchKitBridge : MonoBehaviour, IKilledListener, IInputStateListener, IAnyInputSystemTypeListener
{
	const float DoubleTapDelay = 0.35f;
	const float DoubleTapMaxDeltaMovementCm = 1.0f;

	TKTapRecognizer doubleTapRecognizer;
	TouchMoveRecognizer touchMoveRecognizer;
	SkillUITouchRecognizer skillUITouchRecognizer;
	TKTapRecognizer cannotMoveRecognizer;

	/// <summary>
	/// The z = 0 plane, set in Awake. Screen rays are intersected with it to turn touches into
	/// world points.
	/// </summary>
	UnityEngine.Plane XYPlane;

	[Header("Markers")]
	public Transform moveTransform;
	public Transform moveMarkerTransform;
	public SpriteRenderer moveMarkerSprite;
	public Transform targetMarkerTransform;
	public SpriteRenderer targetMarkerSprite;

	[Header("Gizmo")]
	public LineRenderer line1;
	public LineRenderer line2;

	/// <summary>
	/// These are the authored marker scales captured in Awake. Each animation restarts from them,
	/// so repeated pops never compound.
	/// </summary>
	Vector3 moveMarkerScale;
	Vector3 targetMarkerScale;

	[Header("Colors")]
	public CatQuest.Data.ColorData moveLineColor;
	public CatQuest.Data.ColorData blockedMoveLineColor;
	public CatQuest.Data.ColorData targetLineColor;
	public CatQuest.Data.ColorData blockedTargetLineColor;

	[Header("Radial Menu")]
	public float triggerTime;
	public float innerRadius;
	public float outerRadius;
	public float maxRadius;

	/// <summary>
	/// True from an accepted touch start until its end or an input-state change. While it is set,
	/// Execute re-aims the move target at the current touch every frame.
	/// </summary>
	bool touchBegan = false;

	InputContext inputContext;
	GUIContext guiContext;

	int clickableLayerMask;
	int terrainLayerMask;

	[SerializeField] CatQuest.Data.SoundData targetSelectSFX;

	/// <summary>
	/// Seconds since the current touch began, counted by Execute only in the World state.
	/// OnTouchMoved compares it with 0.4.
	/// </summary>
	float elapsed;

	/// <summary>
	/// These are one-slot buffers for the non-allocating casts, so only one hit is ever read.
	/// </summary>
	RaycastHit2D[] moveCastResults = new RaycastHit2D[1];
	RaycastHit[] hitInfo = new RaycastHit[1];

	void Awake()
	{
		inputContext = Contexts.sharedInstance.input;
		guiContext = Contexts.sharedInstance.gUI;

		clickableLayerMask = Constants.LayerMask.Clickable;
		terrainLayerMask = Constants.LayerMask.PlayerMovementBoundary;

		TouchKit.instance.designTimeResolution = new Vector2(Screen.width, Screen.height);
		TKRect boundaryFrame = default(TKRect);
		boundaryFrame.x = 0;

		const int statusBarHeight = 63;
		const int bottomBarHeight = 44;

		// The boundary frame starts 63 pixels in and leaves out 44 more at the far edge. On a
		// screen 1080 pixels high, the height is 1080 - 63 - 44 = 973.
		boundaryFrame.y = statusBarHeight;
		boundaryFrame.width = Screen.width;
		boundaryFrame.height = Screen.height - statusBarHeight - bottomBarHeight;

		doubleTapRecognizer = new TKTapRecognizer(DoubleTapDelay, DoubleTapMaxDeltaMovementCm);
		doubleTapRecognizer.numberOfTapsRequired = 2;
		doubleTapRecognizer.gestureRecognizedEvent += OnDoubleTap;
		doubleTapRecognizer.boundaryFrame = boundaryFrame;

		touchMoveRecognizer = new TouchMoveRecognizer();
		touchMoveRecognizer.touchBegan += OnTouchBegan;
		touchMoveRecognizer.touchMoved += OnTouchMoved;
		touchMoveRecognizer.touchEnded += OnTouchEnded;
		touchMoveRecognizer.boundaryFrame = boundaryFrame;

		// This recognizer uses a fixed 1920x1080 reference size. The radial-menu values are read
		// once here; only triggerTime is later copied on to the skill UI.
		skillUITouchRecognizer = new SkillUITouchRecognizer(new Vector2(1920.0f, 1080.0f), triggerTime, innerRadius, outerRadius, maxRadius);

		// Default tap settings and no boundary frame, so a tap anywhere on screen counts.
		cannotMoveRecognizer = new TKTapRecognizer();
		cannotMoveRecognizer.gestureRecognizedEvent += CannotMoveRecognizer_GestureRecognizedEvent;

		// The points (1,0,0), (0,1,0) and (0,0,0) define the z = 0 plane.
		XYPlane.Set3Points(Vector3.right, Vector3.up, Vector3.zero);

		moveMarkerScale = moveMarkerTransform.localScale;
		targetMarkerScale = targetMarkerTransform.localScale;
		line1.enabled = line2.enabled = false;
		HideMoveMarker();
		HideAttackTargetMarker();
	}

	/// <summary>
	/// Needs Awake to have run and the GUI base with its HUD controller to exist.
	/// </summary>
	public void Initialize()
	{
		TouchKit.addGestureRecognizer(doubleTapRecognizer);
		TouchKit.addGestureRecognizer(touchMoveRecognizer);
		TouchKit.addGestureRecognizer(skillUITouchRecognizer);
		TouchKit.addGestureRecognizer(cannotMoveRecognizer);

		guiContext.gUIBase.value.hUDController.skillUI.AddGestureCallbacks(skillUITouchRecognizer);
		guiContext.gUIBase.value.hUDController.skillUI.triggerTime = triggerTime;
		skillUITouchRecognizer.touchesMovedHandover.AddListener(SkillUITouchMoveHandover, false);
		skillUITouchRecognizer.touchesEndedHandover.AddListener(SkillUITouchEndedHandover, false);

		// Apply the current state now, because the listeners fire only on later changes.
		UpdateGestureRecognizers(Contexts.sharedInstance.input.inputState.value);
		inputContext.inputStateEntity.AddInputStateListener(this);
		inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
	}

	public void TearDown()
	{
		TouchKit.removeAllGestureRecognizers();
		line1.enabled = line2.enabled = false;
		HideMoveMarker();
		HideAttackTargetMarker();
		guiContext.gUIBase.value.hUDController.skillUI.RemoveGestureCallbacks(skillUITouchRecognizer);
		skillUITouchRecognizer.touchesEndedHandover.RemoveListener(SkillUITouchEndedHandover);
		skillUITouchRecognizer.touchesMovedHandover.RemoveListener(SkillUITouchMoveHandover);
		// Each removal is guarded, so TearDown works even when a listener was never added.
		if (inputContext.inputSystemTypeEntity.hasAnyInputSystemTypeListener)
		{
			inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
		}
		if (inputContext.inputStateEntity.hasInputStateListener)
		{
			inputContext.inputStateEntity.RemoveInputStateListener(this);
		}
	}

	public void Execute()
	{
		// This check comes before the timer update, so elapsed stays frozen outside the World
		// state.
		if (Contexts.sharedInstance.input.inputState.value != InputState.World)
			return;

		elapsed += Time.deltaTime;

		if (Contexts.sharedInstance.game.GetEntityWithPlayerId(0) == null)
			return;

		if (touchBegan)
		{
			// When there are no touches, this falls back to the mouse position.
			Vector2 touchPosition = Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition;
			ProcessTapMove(touchPosition);
		}

		if (inputContext.hasInputSelectedGameEntity)
		{
			var entity = inputContext.inputSelectedGameEntity.value;

			if (entity.hasPosition)
			{
				moveTransform.position = entity.position.value;
			}
			else
			{
				inputContext.RemoveInputSelectedGameEntity();
			}
		}

		if (!inputContext.hasInputMoveTarget)
			HideMoveMarker();

		if (!inputContext.hasInputSelectedGameEntity)
			HideAttackTargetMarker();

		DrawMoveLine();
	}

	/// <summary>
	/// The handler is ignored while the skill UI is showing. Otherwise it starts tracking, resets
	/// the timer and resolves the touch as either a select or a move.
	/// </summary>
	void OnTouchBegan(TouchMoveRecognizer recognizer)
	{
		if (guiContext.gUIBase.value.skillUIShowing)
			return;

		touchBegan = true;
		elapsed = 0.0f;
		ProcessTap(recognizer.touchLocation());
	}

	void OnTouchMoved(TouchMoveRecognizer recognizer)
	{
		if (guiContext.gUIBase.value.skillUIShowing)
			return;

		if (touchBegan == false)
			return;

		// With a target selected, a drag switches to moving only once 0.4 s have passed since the
		// touch began; an earlier drag keeps the target. With no target, every drag moves the move
		// point.
		if (inputContext.hasInputSelectedGameEntity)
		{
			if (elapsed >= 0.4f)
			{
				Untarget();
				ShowMoveMarker(true);
				ProcessTapMove(recognizer.touchLocation());
			}
		}
		else
		{
			ProcessTapMove(recognizer.touchLocation());
		}
	}

	void OnTouchEnded(TouchMoveRecognizer recognizer)
	{
		if (guiContext.gUIBase.value.skillUIShowing)
			return;

		if (touchBegan)
		{
			touchBegan = false;

			// On release, an entity under the finger is selected; releasing over empty ground
			// keeps the current move target.
			ProcessTapSelect(recognizer.lastTouchLocation);
		}
	}

	#region TapTouch
	/// <summary>
	/// If a clickable entity is hit, it is selected. Otherwise the selection is cleared, the move
	/// marker pops, and the ground point becomes the move target.
	/// </summary>
	void ProcessTap(Vector2 screenPoint)
	{
		var worldPoint = ScreenPointToWorldPoint(screenPoint);
		var entity = RaycastForTarget(screenPoint);

		if (entity != null)
		{
			DoSelect(entity);
		}
		else
		{
			Untarget();
			ShowMoveMarker(true);
			DoMove(worldPoint);
		}
	}

	void DoSelect(GameEntity entity)
	{
		// Acts only when the entity differs from the current selection, so tapping the same target
		// again replays neither the marker animation nor the sound.
		if (!inputContext.hasInputSelectedGameEntity || (inputContext.hasInputSelectedGameEntity && inputContext.inputSelectedGameEntity.value != entity))
		{
			ShowAttackTargetMarker(entity.unit.data.hitboxSize, true);
			HideMoveMarker();
			SetSelectedEntity(entity);
			Contexts.sharedInstance.audio.CreateSFX(targetSelectSFX);
		}
	}

	/// <summary>
	/// The component stores the shared moveTransform itself, so later writes to its position here
	/// and in Execute move the same target.
	/// </summary>
	void DoMove(Vector3 worldPoint)
	{
		moveTransform.position = worldPoint;
		inputContext.ReplaceInputMoveTarget(moveTransform);
	}

	void Untarget()
	{
		if (inputContext.hasInputSelectedGameEntity)
		{
			RemoveSelectedEntity();
			HideAttackTargetMarker();
		}
	}

	/// <summary>
	/// Parks the move target at this object's position and then removes it. After that it stops the
	/// player, hides all markers and lines, and ends touch tracking.
	/// </summary>
	void StopMove()
	{
		if (Contexts.sharedInstance.input.hasInputMoveTarget)
		{
			Contexts.sharedInstance.input.inputMoveTarget.value.position = transform.position;
			Contexts.sharedInstance.input.RemoveInputMoveTarget();
		}

		var unitEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		if (unitEntity != null)
			unitEntity.isMoving = false;

		HideMoveMarker();
		Untarget();
		HideAttackTargetMarker();
		line1.enabled = line2.enabled = false;

		touchBegan = false;
	}

	void ProcessTapSelect(Vector2 screenPoint)
	{
		var entity = RaycastForTarget(screenPoint);

		if (entity != null)
		{
			DoSelect(entity);
		}
	}

	void ProcessTapMove(Vector2 screenPoint)
	{
		var worldPoint = ScreenPointToWorldPoint(screenPoint);
		DoMove(worldPoint);
	}
	#endregion

	/// <summary>
	/// The double tap is ignored over UI, or when the player unit has the CannotMove flag.
	/// </summary>
	void OnDoubleTap(TKTapRecognizer recognizer)
	{
		if (EventSystemUtils.IsPointerOverUIObject() || CannotMove())
			return;

		ProcessDoubleTap(recognizer.touchLocation());
	}

	/// <summary>
	/// The player rolls toward the tapped point unless the tap lands on an entity whose squared
	/// distance from the player exceeds 0.5 (about 0.71 units); that entity is selected instead. An
	/// entity at distance 1 gives 1 &gt; 0.5, so it is selected; one at 0.5 gives 0.25, so the
	/// player rolls. After a roll, the move target is set to the tapped point.
	/// </summary>
	void ProcessDoubleTap(Vector2 screenPoint)
	{
		var worldPoint = ScreenPointToWorldPoint(screenPoint);
		var unitEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

		bool roll = true;
		var entity = RaycastForTarget(screenPoint);

		if (entity != null)
		{
			// don't roll if focused on an entity far away
			if ((unitEntity.position.value - entity.position.value).sqrMagnitude > 0.5f)
			{
				roll = false;
				DoSelect(entity);
			}
		}

		if (roll)
		{
			unitEntity.facing.value = (worldPoint - unitEntity.position.value).normalized;
			unitEntity.ReplaceRollCommand(unitEntity.facing.value, unitEntity.stats.rollDistance.Value, Time.time + 0.25f);
			DoMove(worldPoint);
		}
	}

	/// <summary>
	/// DOKill stops earlier pops, and the scale is reset. The marker then grows to 1.45x over 0.175
	/// s and shrinks back over 0.075 s. SetTarget lets the next DOKill on the transform stop this
	/// sequence.
	/// </summary>
	void ShowMoveMarker(bool animate)
	{
		moveMarkerSprite.enabled = true;

		if (animate)
		{
			moveMarkerTransform.DOKill();
			moveMarkerTransform.localScale = moveMarkerScale;
			DOTween.Sequence()
				.Append(moveMarkerTransform.DOScale(moveMarkerScale * 1.45f, 0.175f).SetEase(Ease.OutBack))
				.Append(moveMarkerTransform.DOScale(moveMarkerScale, 0.075f).SetEase(Ease.Linear))
				.SetTarget(moveMarkerTransform);
		}
	}

	void HideMoveMarker()
	{
		moveMarkerSprite.enabled = false;
	}

	void ShowAttackTargetMarker(float hitboxSize, bool animate)
	{
		targetMarkerSprite.enabled = true;

		if (animate)
		{
			targetMarkerTransform.DOKill();

			// The size is twice the hitbox, capped by the config's redMarkerMaxScale. For example,
			// a hitbox of 0.6 gives 1.2, which a cap of 1.0 reduces to 1.0.
			float size = Mathf.Min(Contexts.sharedInstance.config.gameConfig.value.interfaceSettings.redMarkerMaxScale, hitboxSize * 2);
			var scale = targetMarkerScale * size;
			targetMarkerTransform.localScale = scale;
			DOTween.Sequence()
				.Append(targetMarkerTransform.DOScale(scale * 1.45f, 0.175f).SetEase(Ease.OutBack))
				.Append(targetMarkerTransform.DOScale(scale, 0.075f).SetEase(Ease.Linear))
				.OnComplete(() =>
				{
					// After the pop, the marker pulses between its scale and 1.1x forever. This
					// shortcut tween targets the transform, so the next DOKill ends it. Hiding the
					// marker only disables the sprite.
					targetMarkerTransform.DOScale(scale * 1.1f, 0.25f).SetLoops(-1, LoopType.Yoyo);
				})
				.SetTarget(targetMarkerTransform);
		}
	}

	void HideAttackTargetMarker()
	{
		targetMarkerSprite.enabled = false;
	}

	/// <summary>
	/// Called when the selected entity is killed, through the listener that SetSelectedEntity adds.
	/// It clears the selection and the move target, then parks moveTransform on the player unit.
	/// </summary>
	public void OnKilled(GameEntity entity)
	{
		RemoveSelectedEntity();
		HideAttackTargetMarker();
		if (inputContext.hasInputMoveTarget)
			inputContext.RemoveInputMoveTarget();
		HideMoveMarker();

		var unitEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		moveTransform.position = unitEntity.position.value;
	}

	/// <summary>
	/// Moves the killed listener from the old selection to the new one, so only the current
	/// selection reports its death.
	/// </summary>
	void SetSelectedEntity(GameEntity e)
	{
		if (inputContext.hasInputSelectedGameEntity)
		{
			inputContext.inputSelectedGameEntity.value.RemoveKilledListener(this);
		}
		inputContext.ReplaceInputSelectedGameEntity(e);
		inputContext.inputSelectedGameEntity.value.AddKilledListener(this);
	}

	void RemoveSelectedEntity()
	{
		if (inputContext.hasInputSelectedGameEntity)
		{
			// The listener is not removed when the entity is already killed or carries no listener
			// component.
			if (!inputContext.inputSelectedGameEntity.value.isKilled && inputContext.inputSelectedGameEntity.value.hasKilledListener)
				inputContext.inputSelectedGameEntity.value.RemoveKilledListener(this);
			inputContext.RemoveInputSelectedGameEntity();
		}
	}

	/// <summary>
	/// When the skill UI hands back a dragging touch, it is treated as a new touch start at
	/// touchMoveRecognizer's location.
	/// </summary>
	void SkillUITouchMoveHandover(List<TKTouch> touches)
	{
		OnTouchBegan(touchMoveRecognizer);
	}

	/// <summary>
	/// This path skips the skillUIShowing check. The handed-over location is tapped directly, and
	/// tracking starts.
	/// </summary>
	void SkillUITouchEndedHandover(Vector2 touchLocation)
	{
		touchBegan = true;
		elapsed = 0.0f;
		ProcessTap(touchLocation);
	}

	/// <summary>
	/// Every recognizer is first switched off and touch tracking reset, and then only the set for
	/// this state is enabled. World enables movement, double tap and skill gestures, None enables
	/// only the cannot-move tap, and the remaining states enable nothing.
	/// </summary>
	void UpdateGestureRecognizers(InputState inputState)
	{
		doubleTapRecognizer.enabled = false;
		touchMoveRecognizer.enabled = false;
		touchMoveRecognizer.reset();
		skillUITouchRecognizer.enabled = false;
		cannotMoveRecognizer.enabled = false;

		// Any input system type other than Touch leaves all recognizers off.
		if (inputContext.inputSystemType.value != InputSystemType.Touch)
			return;

		switch (inputState)
		{
			case InputState.World:
				doubleTapRecognizer.enabled = true;
				touchMoveRecognizer.enabled = true;
				skillUITouchRecognizer.enabled = true;
				break;

			case InputState.None:
				cannotMoveRecognizer.enabled = true;
				break;

			case InputState.Menu:
			case InputState.FocusedWindow:
			case InputState.UI:
				break;
		}
	}

	/// <summary>
	/// A state change also clears touch input, hides markers and lines, and drops any touch in
	/// progress, so a held touch does not carry over into the new state.
	/// </summary>
	public void OnInputState(InputEntity entity, InputState value)
	{
		UpdateGestureRecognizers(value);
		Contexts.sharedInstance.input.ClearTouchInput();
		HideMoveMarker();
		HideAttackTargetMarker();
		line1.enabled = line2.enabled = false;
		touchBegan = false;
	}

	/// <summary>
	/// Returns null during a mew game with the PurreMagic flag. Otherwise it casts a 3D ray from
	/// the game camera, up to 50 units long, against the clickable layer. It returns the entity
	/// linked to the hit collider's object, or null if that entity is not a GameEntity.
	/// </summary>
	GameEntity RaycastForTarget(Vector2 screenPoint)
	{
		// If victory, cannot set target..
		if (Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.PurreMagic))
			return null;

		if (Physics.RaycastNonAlloc(ProCamera2D.Instance.GameCamera.ScreenPointToRay(screenPoint), hitInfo, 50.0f, clickableLayerMask) > 0)
		{
			return hitInfo[0].collider.gameObject.GetEntityLink().entity as GameEntity;
		}
		return null;
	}

	/// <summary>
	/// Draws a line from the player's view either to the edge of the target's hitbox or to 0.25
	/// short of the move point. For example, with the player at the origin and the move point at
	/// (4,0), t = 3.75/4, which gives (3.75,0). For a target at distance 5 with hitbox 1, t = 4/5,
	/// so the line stops 4 units out. A distance below the offset makes t negative, which Lerp
	/// clamps to the player position.
	/// </summary>
	void DrawMoveLine()
	{
		const float WallOffset = 0.25f;

		var unitEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

		if (inputContext.hasInputMoveTarget || inputContext.hasInputSelectedGameEntity)
		{
			var unitPosition = unitEntity.view.transform.position;

			Vector3 targetPoint, targetWorldPoint, targetDistanceVector;
			float targetDistance;

			bool attackTarget = inputContext.hasInputSelectedGameEntity;

			if (attackTarget) // 공격자 대상 추격 수행
			{
				var targetEntity = inputContext.inputSelectedGameEntity.value;
				targetWorldPoint = targetEntity.position.value; // world position
				targetDistanceVector = targetWorldPoint - unitPosition;
				targetDistance = targetDistanceVector.magnitude;

				targetPoint = Vector3.Lerp(unitPosition, targetWorldPoint, (targetDistance - targetEntity.unit.data.hitboxSize) / targetDistance);
			}
			else // 클릭 지역 추격 수행
			{
				targetWorldPoint = moveTransform.position; // world position
				targetDistanceVector = targetWorldPoint - unitPosition;
				targetDistance = targetDistanceVector.magnitude;

				targetPoint = Vector3.Lerp(unitPosition, targetWorldPoint, (targetDistance - WallOffset) / targetDistance);
			}

			var startColor = attackTarget ? targetLineColor.color : moveLineColor.color;
			line1.startColor = line1.endColor = startColor;

			int collideLayerMask;
			// When WaterWalk is set, the water-walk variant of the boundary mask is used.
			if (Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.WaterWalk))
				collideLayerMask = Constants.LayerMask.PlayerMovementBoundaryWithWaterwalk;
			else
				collideLayerMask = Constants.LayerMask.PlayerMovementBoundary;

			// A circle the size of the mover is swept toward the target over the full distance. On
			// a hit, line1 ends at the circle's centre at contact, and line2 continues in the
			// blocked color to the end point. A wall inside the final offset still counts as
			// blocking.
			if (Physics2D.CircleCastNonAlloc(unitPosition, unitEntity.unit.data.moverSize, targetDistanceVector / targetDistance, moveCastResults, targetDistance, collideLayerMask) > 0)
			{
				Vector2 collisionPoint = moveCastResults[0].centroid;

				line1.enabled = true;
				line1.SetPosition(0, unitPosition);
				line1.SetPosition(1, collisionPoint);

				line2.enabled = true;
				line2.SetPosition(0, collisionPoint);
				line2.SetPosition(1, targetPoint);
				var BlockedStartColor = attackTarget ? blockedTargetLineColor.color : blockedMoveLineColor.color;
				line2.startColor = line2.endColor = BlockedStartColor;
			}
			else
			{
				line1.enabled = true;
				line1.SetPosition(0, unitPosition);
				line1.SetPosition(1, targetPoint);
				line2.enabled = false;
			}
		}
		else
		{
			line1.enabled = false;
			line2.enabled = false;
		}
	}

	/// <summary>
	/// Spawns the no-control effect at the tapped world point. Only the None state enables this
	/// recognizer.
	/// </summary>
	void CannotMoveRecognizer_GestureRecognizedEvent(TKTapRecognizer obj)
	{
		var worldPoint = ScreenPointToWorldPoint(obj.touchLocation());
		Contexts.sharedInstance.game.CreateVFX(SingletonScriptableObject<InventoryConfig>.Instance.touchUI.noControlVFX, worldPoint);
	}

	/// <summary>
	/// Intersects the camera ray with the z = 0 plane. If the ray misses the plane, the world
	/// origin is returned.
	/// </summary>
	Vector3 ScreenPointToWorldPoint(Vector2 screenPoint)
	{
		var ray = ProCamera2D.Instance.GameCamera.ScreenPointToRay(screenPoint);
		if (XYPlane.Raycast(ray, out float enter))
			return ray.GetPoint(enter);
		return Vector3.zero;
	}

	/// <summary>
	/// A change of input system type re-applies the recognizer set for the current input state.
	/// </summary>
	public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
	{
		UpdateGestureRecognizers(inputContext.inputState.value);
	}

	bool CannotMove()
	{
		var unitEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		return Utils.HasUnitFlag(unitEntity.unitFlags.value, UnitFlags.CannotMove);
	}
}

/// <summary>
/// A TouchKit recognizer that tracks one touch and raises events instead of a recognized event.
/// </summary>
public class TouchMoveRecognizer : TKAbstractGestureRecognizer
{
	public Vector2 lastTouchLocation { get; private set; }

	public event Action<TouchMoveRecognizer> touchBegan;
	public event Action<TouchMoveRecognizer> touchMoved;
	public event Action<TouchMoveRecognizer> touchEnded;

	public TouchMoveRecognizer()
	{
		alwaysSendTouchesMoved = true;

		// Empty handlers let the events be raised without null checks.
		touchBegan = delegate { };
		touchMoved = delegate { };
		touchEnded = delegate { };
	}

	internal override void fireRecognizedEvent()
	{
	}

	/// <summary>
	/// Touches over UI are rejected, and a touch is accepted only from the Possible state. The
	/// first Began-phase touch is tracked, the location is recorded, and touchBegan is raised.
	/// </summary>
	internal override bool touchesBegan(List<TKTouch> touches)
	{
		if (EventSystemUtils.IsPointerOverUIObject())
			return false;

		if (state == TKGestureRecognizerState.Possible)
		{
			for (var i = 0; i < touches.Count; i++)
			{
				var touch = touches[i];
				if (touch.phase == TouchPhase.Began)
				{
					_trackingTouches.Add(touch);
					if (_trackingTouches.Count == 1)
						break;
				}
			}

			state = TKGestureRecognizerState.Began;
			lastTouchLocation = touchLocation();
			touchBegan(this);

			return true;
		}

		return false;
	}

	/// <summary>
	/// Each move marks the gesture as still recognizing, refreshes the location and raises
	/// touchMoved.
	/// </summary>
	internal override void touchesMoved(List<TKTouch> touches)
	{
		state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
		lastTouchLocation = touchLocation();
		touchMoved(this);
	}

	internal override void touchesEnded(List<TKTouch> touches)
	{
		state = TKGestureRecognizerState.FailedOrEnded;
		
		// Takes the ended touch's position when one is supplied; otherwise the last moved location
		// stays. TouchKitBridge selects at this location.
		if (touches.Count > 0)
			lastTouchLocation = touches[0].position;

		touchEnded(this);
	}
}
