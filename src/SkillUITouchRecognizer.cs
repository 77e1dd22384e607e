/*
 * A TouchKit gesture recognizer for press-and-hold on player one. A touch that begins within the
 * inner radius of the player's screen centre starts a timer coroutine, and holding still long
 * enough triggers the ring. After the trigger, moves and the release are classified by whether
 * they fall in the band between the outer and maximum radii, and events report each stage to
 * subscribers such as SkillUI. A touch that drifts or leaves the inner circle before the trigger
 * is handed over through touchesMovedHandover. A short tap released inside the circle is handed
 * over through touchesEndedHandover.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SkillUITouchRecognizer : TKAbstractGestureRecognizer
{
    private Vector2 whereTouchBegan;
    /// <summary>
    /// Set once the hold has lasted long enough; cleared only when a new gesture begins.
    /// </summary>
    private bool triggered;
    
    #region Events
    public event System.Action<SkillUITouchRecognizer> gestureBeganEvent;
    public event System.Action<SkillUITouchRecognizer> gestureEndedEvent;
    public event System.Action<SkillUITouchRecognizer> gestureTriggeringEvent;
    public event System.Action<SkillUITouchRecognizer> gestureTriggeredEvent;
    public event System.Action<SkillUITouchRecognizer> gestureRecognizedEvent;
    public event System.Action<SkillUITouchRecognizer> gestureCompleteEvent;
    public event System.Action<SkillUITouchRecognizer> gestureCancelledEvent;
    #endregion
    
    float _scalingFactor;
    Vector2 _designSize;
    
    float _innerRadius;
    float _outerRadius;
    float _maxRadius;
    
    float _uiScaling;
    float _triggerTime;
    
    float triggerTimeElapsed;
    /// <summary>
    /// Progress towards the trigger, rising from 0 to 1 after the 0.1 s grace period; exposed as
    /// triggerDelta.
    /// </summary>
    float timeTriggerDelta;
    
    /// <summary>
    /// Lets a new gesture stop the previous timer, so only one timer runs at a time.
    /// </summary>
    Coroutine triggerCoroutine;

    /// <summary>
    /// Radii are stored in design units and converted to pixels on every read, so a resolution
    /// change takes effect at once; e.g. a 2160-pixel-wide screen with a 1080 design width and a
    /// skill UI scale of 1 doubles every radius.
    /// </summary>
    float scalingFactor {
        get { return Screen.width / _designSize.x * Contexts.sharedInstance.config.cameraPreset.value.uiScales.skillUI; }
    }
    
    float innerRadius {
        get { return _innerRadius * this.scalingFactor; }
    }

    float outerRadius
    {
        get { return _outerRadius * this.scalingFactor; }
    }

    float maxRadius
    {
        get { return _maxRadius * this.scalingFactor; }
    }

    public float triggerDelta {
        get { return timeTriggerDelta; }
    }
    
    public SkillUIGestureRecognizer.SlideDirections slideDirection { get; private set; }

    public Sigtrap.Relays.Relay<List<TKTouch>> touchesMovedHandover = new Sigtrap.Relays.Relay<List<TKTouch>>();
    public Sigtrap.Relays.Relay<Vector2> touchesEndedHandover = new Sigtrap.Relays.Relay<Vector2>();
    
    #region Constructor
    /// <summary>
    /// All radii are in design-size units; triggerTime is the hold length needed after the 0.1 s
    /// grace period.
    /// </summary>
    public SkillUITouchRecognizer(Vector2 designSize, float triggerTime, float innerRadius, float outerRadius, float maxRadius)
    {
        this._designSize = designSize;
        this._triggerTime = triggerTime;
        
        this._innerRadius = innerRadius;
        this._outerRadius = outerRadius;
        this._maxRadius = maxRadius;
        
        this.zIndex = 1;
    }
    #endregion

    #region TouchFrameWork Overrides
    internal override void fireRecognizedEvent()
    {
    }

    /// <summary>
    /// Refuses to start while any pause flag is set, while the pointer is over UI, indoors, or with
    /// no spells attained. A gesture begins only from the Possible state and only when the first
    /// touch in the list lies inside the inner radius; returning true claims the touch.
    /// </summary>
    internal override bool touchesBegan(List<TKTouch> touches)
    {
        if (Contexts.sharedInstance.gameState.pause.flags != PauseFlags.None  ||  
            EventSystemUtils.IsPointerOverUIObject()  ||  
            Contexts.sharedInstance.gameState.environment.value == CQ2.Environment.Interior  ||
            Contexts.sharedInstance.gameState.spellsAttainedList.value.Count == 0) {
            return false;
        }

        if (state == TKGestureRecognizerState.Possible) {
            for (int i = 0, iLen = touches.Count; i < iLen; ++i)
            {
                if (touches[i].phase == TouchPhase.Began)
                {
                    _trackingTouches.Add(touches[i]);
                }
            }

            if (_trackingTouches.Count > 0  &&  SkillUIGestureRecognizer.IsInsideCircle(touches[0].position, GetPlayerCenter(), innerRadius)) {
                state = TKGestureRecognizerState.Began;

                triggered = false;
                whereTouchBegan = touches[0].position;
                slideDirection = SkillUIGestureRecognizer.SlideDirections.None;
                gestureBeganEvent?.Invoke(this);
                
                // The timer coroutine is hosted on TouchKit.instance.
                if (triggerCoroutine != null) {
                    TouchKit.instance.StopCoroutine(triggerCoroutine);
                }
                triggerCoroutine = TouchKit.instance.StartCoroutine(BeginTriggerTimer());
                return true;
            }
        }

        return false;
    }
    
    internal override void touchesMoved(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.Began  ||  state == TKGestureRecognizerState.RecognizedAndStillRecognizing)
        {
            TKTouch t = touches[0];
            Vector2 center = GetPlayerCenter();
            
            if (triggered) {
                state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
                
                slideDirection = SkillUIGestureRecognizer.SlideDirections.None;
                // Only a finger outside outerRadius and within maxRadius picks a direction; nearer
                // or farther positions report None, which clears the highlight.
                if (SkillUIGestureRecognizer.IsOutsideCircle(t.position, center, outerRadius)  &&  SkillUIGestureRecognizer.IsInsideCircle(t.position, center, maxRadius)) {
                    slideDirection = SkillUIGestureRecognizer.GetSlideDirection(center , t.position);
                }
                gestureRecognizedEvent?.Invoke(this);
            }

            // Before the trigger, drifting more than 0.5 cm or leaving the inner circle abandons
            // the hold. Cancelled fires, the touches are handed over, ended fires, and the state
            // becomes FailedOrEnded, which also ends the timer loop.
            if (!triggered) {
                if (!IsWithinHoldThreshold(t.position)  || 
                    SkillUIGestureRecognizer.IsOutsideCircle(t.position, center, innerRadius)) {
                    
                    gestureCancelledEvent?.Invoke(this);
                    touchesMovedHandover.Dispatch(touches);
                    
                    gestureEndedEvent?.Invoke(this);
                    state = TKGestureRecognizerState.FailedOrEnded;
                }
            }
        }
    }
    
    internal override void touchesEnded(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.RecognizedAndStillRecognizing)
        {
            TKTouch t = touches[0];
            Vector2 center = GetPlayerCenter();
            
            // A cast needs the release to land in the same band used while sliding; the direction
            // is recomputed from the final position.
            if (SkillUIGestureRecognizer.IsOutsideCircle(t.position, center, outerRadius) &&
                SkillUIGestureRecognizer.IsInsideCircle(t.position, center, maxRadius) &&
                gestureCompleteEvent != null) {
                slideDirection = SkillUIGestureRecognizer.GetSlideDirection(center, t.position);
                gestureCompleteEvent.Invoke(this);
            }
        }

        // Once triggered, cancelled fires on every release, including after a completed cast. An
        // untriggered release inside the inner circle is handed over as a tap position.
        if (triggered) {
            gestureCancelledEvent?.Invoke(this);
        }
        else {
            TKTouch t = touches[0];
            Vector2 center = GetPlayerCenter();
            if (SkillUIGestureRecognizer.IsInsideCircle(t.position, center, innerRadius)) {
                touchesEndedHandover.Dispatch(t.position);
            }
        }

        gestureEndedEvent?.Invoke(this);
        this.state = TKGestureRecognizerState.FailedOrEnded;
    }
    
    /// <summary>
    /// touchesBegan starts a gesture only from Possible, so this makes the recognizer ready again
    /// after FailedOrEnded.
    /// </summary>
    public void Reset()
    {
        state = TKGestureRecognizerState.Possible;
    }
    #endregion
    
    #region Private Methods
    /// <summary>
    /// Targets a point half the player's size above its position and converts it to screen pixels
    /// with the ProCamera2D game camera, so it can be compared with touch positions.
    /// </summary>
    Vector2 GetPlayerCenter()
    {
        GameEntity player1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        
        Vector3 playerPosition = player1Entity.position.value;
        playerPosition.y += player1Entity.size.value.y / 2.0f;
        return Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.WorldToScreenPoint(playerPosition);
    }
    
    /// <summary>
    /// Converts pixel distance to centimetres using TouchKit's screen density; e.g. 80 pixels at
    /// 100 pixels per cm is 0.8 cm, which is over the 0.5 cm limit, so the hold fails.
    /// </summary>
    bool IsWithinHoldThreshold (Vector2 whereTouchIs)
    {
        const float holdDeltaCm = 0.5f;
        
        if (Vector2.Distance(whereTouchIs, whereTouchBegan)/TouchKit.instance.ScreenPixelsPerCm > holdDeltaCm) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Adds frame time while the gesture is live and untriggered. The first 0.1 s shows no
    /// progress; after that triggerDelta is (elapsed - 0.1) / triggerTime, so with triggerTime 0.5
    /// it reads 0.5 at 0.35 s and triggers at 0.6 s. Triggering fires gestureTriggeredEvent once
    /// and ends the loop; earlier frames fire gestureTriggeringEvent.
    /// </summary>
    IEnumerator BeginTriggerTimer()
    {
        triggerTimeElapsed = 0;
        while ((state == TKGestureRecognizerState.Began  ||  state == TKGestureRecognizerState.RecognizedAndStillRecognizing)  &&  !triggered) {
            triggerTimeElapsed += Time.deltaTime;
            if (triggerTimeElapsed > 0.1f) {
                timeTriggerDelta = (triggerTimeElapsed-0.1f) / this._triggerTime;
                if (timeTriggerDelta >= 1.0f) {
                    triggered = true;
                    gestureTriggeredEvent?.Invoke(this);
                }
                else {
                    gestureTriggeringEvent?.Invoke(this);
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }
    #endregion
}
