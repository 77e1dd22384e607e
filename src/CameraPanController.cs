/*
 * Pans a ProCamera2D-driven game camera every unscaled frame. The input is either a mouse or touch
 * drag inside a configurable screen area or, for console-style input, the summed pan axes of every
 * Rewired player. Pan builds a per-frame delta, scales it by the drag multiplier and frame time,
 * and hands it to LimitDeltaToBounds, which clips it to the configured map bounds and broadcasts
 * through onLimitsUpdated which edges were hit. The component stays disabled from Awake until
 * EnablePan, which also registers it for UI input; a Sort action triggers centering on characters,
 * and Pan does nothing while that centering tween runs.
 */
using UnityEngine;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using Sigtrap.Relays;
using Rewired;

public class CameraPanController : MonoBehaviour, IUIInputListener
{
    /// <summary>
    /// Values match Unity's Input mouse button indices, so the enum is cast to int for the
    /// GetMouseButton calls.
    /// </summary>
    public enum MouseButton
    {
        Left = 0,
        Right = 1,
        Middle = 2
    }

    public bool AllowZoom = true;
    public bool AllowPan = true;
    public bool UsePanByDrag = true;
    public MouseButton PanMouseButton;

    /// <summary>
    /// When set, the next drag frame measures from the current cursor instead of the stored
    /// previous point, which gives a zero delta so the camera does not jump; Pan clears it after
    /// use.
    /// </summary>
    [HideInInspector]
    public bool ResetPrevPanPoint;

    /// <summary>
    /// Pan sets this to true whenever it applies a non-zero movement.
    /// </summary>
    [HideInInspector]
    public bool IsPanning;

    Vector2 _panDelta;
    Vector3 _prevMousePosition;
    Vector3 _prevTouchPosition;
    int _prevTouchId;

    // Touches
    float _touchZoomTime = 0;

    [Range(0f, 1f)]
    public float StopSpeedOnDragStart = 0.95f;

    /// <summary>
    /// Drag zone in normalized screen units (0 to 1); the full-screen default skips the check, and
    /// InsideDraggableArea shows how offset and size combine.
    /// </summary>
    public Rect DraggableAreaRect = new Rect(0, 0, 1, 1);

    /// <summary>
    /// Per-axis scale applied to the pan delta before it is multiplied by the frame time.
    /// </summary>
    public Vector2 DragPanSpeedMultiplier = new Vector2(1, 1);

    /// <summary>
    /// Sends the top, bottom, left and right edge flags, in that order, after each frame in which
    /// the camera moved on at least one axis.
    /// </summary>
    [HideInInspector]
    public Relay<bool, bool, bool, bool> onLimitsUpdated = new Relay<bool, bool, bool, bool>();

    /// <summary>
    /// Last known edge states; an axis that did not move this frame keeps its previous flags.
    /// </summary>
    bool topLimitReached;
    bool bottomLimitReached;
    bool leftLimitReached;
    bool rightLimitReached;

    // PC2D
    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D _pc2D;
    /// <summary>
    /// Looks up the camera lazily: the cached value first, then the component on Camera.main, then
    /// a scene-wide search. The instance found is cached, and the result is null when none exists;
    /// the setter overrides the lookup.
    /// </summary>
    public Com.LuisPedroFonseca.ProCamera2D.ProCamera2D ProCamera2D
    {
        get
        {
            if (_pc2D != null)
                return _pc2D;

            if (Camera.main != null)
                _pc2D = Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();

            if (_pc2D == null)
                _pc2D = FindObjectOfType(typeof(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D)) as Com.LuisPedroFonseca.ProCamera2D.ProCamera2D;

            return _pc2D;
        }
        set
        {
            _pc2D = value;
        }
    }

    #region Awake / Update / FixedUpdate

    /// <summary>
    /// Starts disabled, so Update and Pan only run after EnablePan.
    /// </summary>
    void Awake()
    {
        enabled = false;
    }

    void Update()
    {
        // Unscaled time keeps the panning speed independent of Time.timeScale, matching the
        // unscaled centering tween.
        Pan(Time.unscaledDeltaTime);
    }
    #endregion

    #region Pan
    bool isCenteringOnCharacters = false;
    /// <summary>
    /// Returns early while the CenterOnCharacters tween is running, so user input does not fight
    /// the tween.
    /// </summary>
    void Pan(float deltaTime)
    {
        if (isCenteringOnCharacters)
            return;

        // Cleared every frame, so movement only happens on frames with drag or console input.
        _panDelta = Vector2.zero;

        Vector2 panSpeedMultiplier = DragPanSpeedMultiplier;

        // Use Drag Pan
        if (UsePanByDrag && Input.GetMouseButtonDown((int)PanMouseButton))
        {
            // With a touch present, the first touch seeds the previous point, so the first drag
            // frame measures from where the finger landed.
            if (Input.touchCount > 0)
            {
                Touch t = Input.GetTouch(0);
                _prevMousePosition = new Vector3(t.position.x, t.position.y, Mathf.Abs(Vector3D(ProCamera2D.LocalPosition)));
            }

            CenterPanTargetOnCamera(StopSpeedOnDragStart);
        }

        // Depth is the absolute depth of the camera's local position, so ScreenToWorldPoint
        // projects onto a plane that far in front of the camera.
        var mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(Vector3D(ProCamera2D.LocalPosition)));

        if (UsePanByDrag && Input.GetMouseButton((int)PanMouseButton))
        {
            // Cursor in 0 to 1 screen fractions, for the draggable-area test.
            Vector2 normalizedMouse = new Vector2(Input.mousePosition.x / (float)ProCamera2D.GameCamera.pixelWidth, Input.mousePosition.y / (float)ProCamera2D.GameCamera.pixelHeight);

            if (ProCamera2D.GameCamera.pixelRect.Contains(mousePosition) && InsideDraggableArea(normalizedMouse))
            {
                Vector3 prevMousePositionW = ProCamera2D.GameCamera.ScreenToWorldPoint(_prevMousePosition);

                // Reset Positions
                if (ResetPrevPanPoint)
                {
                    prevMousePositionW = ProCamera2D.GameCamera.ScreenToWorldPoint(mousePosition);
                    ResetPrevPanPoint = false;
                }

                var mousePositionW = ProCamera2D.GameCamera.ScreenToWorldPoint(mousePosition);

                // Previous minus current, so the content follows the cursor: dragging right by 2
                // world units gives x = -2 and moves the camera left.
                var panDelta = prevMousePositionW - mousePositionW;
                _panDelta = new Vector2(Vector3H(panDelta), Vector3V(panDelta));
            }
        }
        else
        {
            var platform = Contexts.sharedInstance.config.platform.value;
            var isConsoleInput = platform == Platform.iOS || platform == Platform.Android;

            // Runs when the input system is Console and either the pan button is not held or the
            // platform is iOS or Android.
            if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console && (!Input.GetMouseButton((int)PanMouseButton) | isConsoleInput)) // Console Pan via Rewired
            {
                _panDelta.x = _panDelta.y = 0;

                GameConfigData.MapPanningSettings settings = Contexts.sharedInstance.config.gameConfig.value.mapPanningSettings;

                // The contributions of all Rewired players are summed, so several players can push
                // the camera together.
                for (int i = 0; i < Rewired.ReInput.players.playerCount; ++i)
                {
                    var player = Rewired.ReInput.players.GetPlayer(i);
                    _panDelta.x += player.GetAxis(26) * settings.consoleMultiplierX;
                    _panDelta.y += player.GetAxis(27) * settings.consoleMultiplierY;
                }

                // Clamping to plus or minus the multiplier caps the sum at one full deflection:
                // two players at 0.8 with multiplier 5 give 8, which is clamped to 5.
                _panDelta.x = Mathf.Clamp(_panDelta.x, -1f * settings.consoleMultiplierX, settings.consoleMultiplierX);
                _panDelta.y = Mathf.Clamp(_panDelta.y, -1f * settings.consoleMultiplierY, settings.consoleMultiplierY);
            }
        }

        // Stored every frame, even without a drag, so the next drag frame compares against the
        // latest cursor.
        _prevMousePosition = mousePosition;

        // Example: drag delta (-2, 0) with multiplier (1, 1) at 60 fps gives a move of about
        // (-0.033, 0, 0) before bounds clipping.
        if (_panDelta != Vector2.zero)
        {
            // Camera Position
            Vector3 delta = VectorHV(_panDelta.x * panSpeedMultiplier.x, _panDelta.y * panSpeedMultiplier.y) * deltaTime;
            // Clipped before moving, so the move stops at the configured min and max bounds.
            LimitDeltaToBounds(ref delta);
            ProCamera2D.GameCamera.transform.Translate(delta);

            IsPanning = true;
        }
    }

    /// <summary>
    /// Uses strict inequalities and treats the rect as centered, with x and y as offsets: size 0.5
    /// by 0.5 at (0, 0) accepts 0.25 &lt; x &lt; 0.75 and 0.25 &lt; y &lt; 0.75.
    /// </summary>
    bool InsideDraggableArea(Vector2 normalizedInput)
    {
        if (DraggableAreaRect.x == 0 && DraggableAreaRect.y == 0 && DraggableAreaRect.width == 1 && DraggableAreaRect.height == 1)
        {
            return true;
        }

        if (normalizedInput.x > DraggableAreaRect.x + (1 - DraggableAreaRect.width) / 2f && normalizedInput.x < DraggableAreaRect.x + DraggableAreaRect.width + (1 - DraggableAreaRect.width) / 2f &&
            normalizedInput.y > DraggableAreaRect.y + (1 - DraggableAreaRect.height) / 2f && normalizedInput.y < DraggableAreaRect.y + DraggableAreaRect.height + (1 - DraggableAreaRect.height) / 2f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// These helpers map horizontal, vertical and depth onto Unity's x, y and z axes.
    /// </summary>
    float Vector3H(Vector3 vector)
    {
        return vector.x;
    }

    float Vector3V(Vector3 vector)
    {
        return vector.y;
    }

    float Vector3D(Vector3 vector)
    {
        return vector.z;
    }

    Vector3 VectorHV(float h, float v)
    {
        return new Vector3(h, v, 0);
    }

    Vector3 VectorHVD(float h, float v, float d)
    {
        return new Vector3(h, v, d);
    }
    #endregion

    public void CenterPanTargetOnCamera(float interpolant = 1f)
    {
    }

    /// <summary>
    /// Only axes with a non-negligible move are checked, and an overshoot is replaced by the
    /// distance to the bound so the camera lands exactly on it: with x at 9, a delta of 3 and max
    /// 10, the check gives 12, so the delta becomes 1 and the right flag is set.
    /// </summary>
    void LimitDeltaToBounds(ref Vector3 delta)
    {
        var raw = ProCamera2D.GameCamera.transform.position;
        var check = raw + delta;

        GameConfigData.MapPanningSettings settings = Contexts.sharedInstance.config.gameConfig.value.mapPanningSettings;

        bool boundsChanged = false;
        //limit x?
        if (Mathf.Abs(delta.x) > Mathf.Epsilon)
        {
            boundsChanged = true;
            if (check.x > settings.maxBounds.x)
            {
                delta.x = settings.maxBounds.x - raw.x;
                leftLimitReached = false;
                rightLimitReached = true;
            }
            else if (check.x < settings.minBounds.x)
            {
                delta.x = settings.minBounds.x - raw.x;
                leftLimitReached = true;
                rightLimitReached = false;
            }
            else
            {
                leftLimitReached = false;
                rightLimitReached = false;
            }
        }

        //limit y?
        if (Mathf.Abs(delta.y) > Mathf.Epsilon)
        {
            boundsChanged = true;
            if (check.y > settings.maxBounds.y)
            {
                delta.y = settings.maxBounds.y - raw.y;
                topLimitReached = true;
                bottomLimitReached = false;
            }
            else if (check.y < settings.minBounds.y)
            {
                delta.y = settings.minBounds.y - raw.y;
                topLimitReached = false;
                bottomLimitReached = true;
            }
            else
            {
                topLimitReached = false;
                bottomLimitReached = false;
            }
        }

        // Listeners only hear about frames where at least one axis moved.
        if (boundsChanged)
        {
            onLimitsUpdated.Dispatch(topLimitReached, bottomLimitReached, leftLimitReached, rightLimitReached);
        }
    }

    /// <summary>
    /// Clearing the centering flag here also unblocks Pan if a centering tween was killed before it
    /// completed, since a killed tween never calls its completion callback.
    /// </summary>
    public void EnablePan()
    {
        isCenteringOnCharacters = false;
        this.enabled = true;
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
    }

    public void DisablePan()
    {
        isCenteringOnCharacters = false;
        this.enabled = false;
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
    }

    /// <summary>
    /// Only the Sort action is handled; other actions are ignored.
    /// </summary>
    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        if (action == UIInputActions.Sort)
        {
            // Center panned view on Characters
            Contexts.sharedInstance.framework.cameraService.value.CenterOnCharacters();
        }
    }

    /// <summary>
    /// Kills any running tweens on the camera transform first, so only the new move drives it; the
    /// 0.25 s move ignores Time.timeScale, and when it completes it clears the flag that pauses
    /// Pan.
    /// </summary>
    public void CenterOnCharacters(Vector3 position)
    {
        this.isCenteringOnCharacters = true;
        DG.Tweening.ShortcutExtensions.DOKill(this.ProCamera2D.transform, false);
        ShortcutExtensions.DOMove(this.ProCamera2D.transform, position, 0.25f, false).SetUpdate<Tweener>(true).OnComplete(new TweenCallback(this.FinishCenterOnCharacters));
    }

    void FinishCenterOnCharacters()
    {
        this.isCenteringOnCharacters = false;
    }
}
