/*
 * Runs the touch spell ring for player one: holding on the hero opens four spell orbs, sliding
 * picks an orb, and releasing casts that orb's spell. A SkillUITouchRecognizer wired up by
 * AddGestureCallbacks drives the OnGesture handlers. Those handlers animate the inner and timer
 * circles with DOTween, open and close the ring, and pause and unpause the game. Initialize
 * subscribes to the game-over, environment, spell-list and input-type entities, and TearDown
 * removes those subscriptions. The listeners show or hide this GameObject. The skillUIShowing flag
 * on the GUI base ties each pause in OpenSkillUI to a single unpause in CloseSkillUI.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sigtrap.Relays;
using CatQuest;

[RequireComponent(typeof(Canvas))]
public class SkillUI : MonoBehaviour,
IGameOverListener, IEnvironmentListener, ISpellsAttainedListListener, IAnyInputSystemTypeListener
{
    #region Fields
    [Tooltip("Time taken to fade in/out the skill UI")]
    public float uiFadeTime = 0.25f;
    /// <summary>
    /// Hold length used to size the timer circle's grow animation; OnGestureBegan scales it over
    /// 1.3 times this value.
    /// </summary>
    public float triggerTime = 0.5f;
    /// <summary>
    /// When true, LateUpdate moves the overlay to follow player one every frame.
    /// </summary>
    public bool updateRingPosition;
    public float maxRadius = 350f;
    
    /// <summary>
    /// Dispatched at the end of OpenSkillUI, after the full pause has been requested.
    /// </summary>
    public Relay onSkillUIOpen = new Relay();
    /// <summary>
    /// Dispatched only when the background fade-out finishes, not when CloseSkillUI is called.
    /// </summary>
    public Relay onSkillUIClose = new Relay();

    /// <summary>
    /// Filled in Awake in child order; orb i is the orb for index i from GetSkillIndexInDirection.
    /// </summary>
    SkillOrb2[] orbs;

    [SerializeField] CanvasGroup overlayCanvas;
    [SerializeField] CanvasGroup backgroundCanvas;
    
    public Canvas canvas;
    
    Animator animator;
    int openHash;

    Vector3 desiredScale;
        
    #region InnerCircle
    [SerializeField] Image innerCircle;
    [SerializeField] Image timerCircle;
    /// <summary>
    /// Resting scale of the inner circle, already multiplied by the camera preset's skill UI scale;
    /// the gesture tweens scale relative to it.
    /// </summary>
    Vector3 cachedInnerCircleScale;
    [Tooltip("Color used to highlight spell orbs when respective player is dead")]
    public Color deadDisabledColor;
    public Color enabledColor;
    public Color disabledColor;
    public Color highlightColor;
    #endregion

    SkillUITouchRecognizer touchRecognizer;
    /// <summary>
    /// Orb highlighted by the latest slide, or null when the finger is outside the selection band.
    /// </summary>
    SkillOrb2 selectedOrb;

    [SerializeField] Color innerCircleColor;
    [SerializeField] Color innerCirclePulseColor;
    
    /// <summary>
    /// Centre of the main canvas in pixels, set by Initialize; the overlay jumps here while the
    /// ring is open.
    /// </summary>
    Vector3 screenCenter;
    
    GameEntity player1Entity;
    #endregion

    #region Private Methods
    /// <summary>
    /// Starts with the overlay opaque and the dark background hidden, and gives every orb its
    /// colour set before any spell is shown.
    /// </summary>
    void Awake()
    {
        overlayCanvas.alpha = 1.0f;
        backgroundCanvas.alpha = 0.0f;

        animator = GetComponent<Animator>();
        openHash = Animator.StringToHash("Open");
        
        orbs = GetComponentsInChildren<SkillOrb2>(true);
        foreach (SkillOrb2 orb in orbs) {
            orb.SetColors(enabledColor, disabledColor, deadDisabledColor, highlightColor);
        }
        
        maxRadius *= 3.0f;
        
        // On iOS and Android the serialized circle colours are replaced by black at alpha 150,
        // pulsing to alpha 255 and back every 1.5 seconds without end.
        Platform platform = Contexts.sharedInstance.config.platform.value;
        if (platform == Platform.iOS  ||  platform == Platform.Android) {
            innerCircleColor = new Color32(0, 0, 0, 150);
            innerCirclePulseColor = new Color32(0, 0, 0, 255);
            innerCircle.color = innerCircleColor;
            innerCircle.DOColor(innerCirclePulseColor, 1.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo);
        }
        
        // Applies the serialized colour on other platforms; on mobile it repeats the value set
        // above.
        innerCircle.color = innerCircleColor;
        timerCircle.color = new Color32(255, 255, 255, 0);
        cachedInnerCircleScale = innerCircle.transform.localScale * Contexts.sharedInstance.config.cameraPreset.value.uiScales.skillUI;

        // Overlay and inner circle use the same preset scale; e.g. a skill UI scale of 0.8 gives
        // an overlay scale of (0.8, 0.8, 0.8).
        desiredScale = Vector3.one * Contexts.sharedInstance.config.cameraPreset.value.uiScales.skillUI;
        overlayCanvas.transform.localScale = desiredScale;
        innerCircle.transform.localScale = cachedInnerCircleScale;
        
        canvas = GetComponent<Canvas>();
    }
    
    /// <summary>
    /// Runs after the frame's movement updates, so the ring sits on player one's final position for
    /// that frame.
    /// </summary>
    void LateUpdate()
    {
        if (!updateRingPosition) {
            return;
        }
        player1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

        Vector3 worldPosition = player1Entity.position.value;

        Vector3 screenPosition = Contexts.sharedInstance.gUI.gUIBase.value.WorldToCanvasPoint(worldPosition);
        (overlayCanvas.transform as RectTransform).position = screenPosition;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Must run before the ring opens, because it sets screenCenter and registers the listeners
    /// that TearDown later removes; e.g. a 1920 by 1080 canvas gives a centre of (960, 540).
    /// </summary>
    public void Initialize () {
        float screenCenterX = Contexts.sharedInstance.gUI.gUIBase.value.mainCanvas.pixelRect.width / 2;
        float screenCenterY = Contexts.sharedInstance.gUI.gUIBase.value.mainCanvas.pixelRect.height / 2;
        screenCenter = new Vector3(screenCenterX, screenCenterY);

        enabled = true;
        
        Contexts.sharedInstance.gameState.gameOverEntity.AddGameOverListener(this);
        Contexts.sharedInstance.gameState.environmentEntity.AddEnvironmentListener(this);
        Contexts.sharedInstance.gameState.spellsAttainedListEntity.AddSpellsAttainedListListener(this);
        Contexts.sharedInstance.input.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
    }

    /// <summary>
    /// Reverses Initialize: it stops updates, tears down every orb and drops all four listener
    /// subscriptions.
    /// </summary>
    public void TearDown () {
        this.enabled = false;
        foreach (SkillOrb2 orb in orbs) {
            orb.TearDown();
        }
        Contexts.sharedInstance.gameState.gameOverEntity.RemoveGameOverListener(this);
        Contexts.sharedInstance.gameState.environmentEntity.RemoveEnvironmentListener(this);
        Contexts.sharedInstance.gameState.spellsAttainedListEntity.RemoveSpellsAttainedListListener(this);
        Contexts.sharedInstance.input.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
    }
    #endregion

    #region Animation methods
    /// <summary>
    /// Refreshes the orbs before showing them, so they show the equipped spells of whichever hero
    /// player one controls.
    /// </summary>
    void OpenSkillUI () 
    {
        innerCircle.transform.localScale = Vector3.one * 1.1f;
        UpdateSkillOrbs();
        
        backgroundCanvas.blocksRaycasts = true;
        
        (overlayCanvas.transform as RectTransform).position = screenCenter;
        
        animator.SetBool(openHash, true);
        
        backgroundCanvas.DOKill();
        // SetUpdate(true) keeps this fade on unscaled time, since the full pause requested below
        // may stop the game clock; it lasts twice uiFadeTime, 0.5 s with the default 0.25.
        backgroundCanvas.DOFade(1.0f, uiFadeTime*2.0f).SetUpdate(true);

        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);
        // This flag pairs the pause with the single unpause in CloseSkillUI.
        Contexts.sharedInstance.gUI.gUIBase.value.skillUIShowing = true;
        onSkillUIOpen.Dispatch();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    /// <summary>
    /// Can run more than once per gesture; the skillUIShowing check lets only the first call after
    /// an open send an unpause command.
    /// </summary>
    void CloseSkillUI ()
    {
        backgroundCanvas.blocksRaycasts = false;
        
        animator.SetBool(openHash, false);
        
        backgroundCanvas.DOKill();
        // Closing fades in uiFadeTime, half the opening time, and onSkillUIClose waits for the
        // fade to finish.
        backgroundCanvas.DOFade(0, uiFadeTime).OnComplete(() => onSkillUIClose.Dispatch());

        if (Contexts.sharedInstance.gUI.gUIBase.value.skillUIShowing) {
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
        }
        Contexts.sharedInstance.gUI.gUIBase.value.skillUIShowing = false;
    }

    /// <summary>
    /// With ENABLE_HORIZONTAL_RING set to 1, only the hide branch can run: the overlay fades out,
    /// is deactivated when the fade ends, and under touch input the recognizer is removed from
    /// TouchKit.
    /// </summary>
    void EnableUI (bool enable)
    {
        const int ENABLE_HORIZONTAL_RING = 1;
        
        InputSystemType inputType = Contexts.sharedInstance.input.inputSystemType.value;
        if (ENABLE_HORIZONTAL_RING == 0  &&  enable) {
            overlayCanvas.DOKill();
            overlayCanvas.DOFade(1, uiFadeTime).OnStart(() => { overlayCanvas.gameObject.SetActive(true); });
                
            if (inputType == InputSystemType.Touch) {
                TouchKit.addGestureRecognizer(touchRecognizer);
            }

        }
        else if (ENABLE_HORIZONTAL_RING != 0  &&  !enable) {
            overlayCanvas.DOKill();
            overlayCanvas.DOFade(0, uiFadeTime).OnComplete(() => { overlayCanvas.gameObject.SetActive(false); });
                
            if (inputType == InputSystemType.Touch) {
                TouchKit.removeGestureRecognizer(touchRecognizer);
            }

        }
    }
    #endregion

    #region Public Events

    /// <summary>
    /// Ignored unless input is in the world state, the game is not over and this object is active.
    /// The inner circle pops to 1.1 times its resting scale in 0.075 s, and the timer circle grows
    /// from zero over 1.3 times triggerTime, which is 0.65 s with the default 0.5.
    /// </summary>
    public void OnGestureBegan (SkillUITouchRecognizer obj)
    {
        if (Contexts.sharedInstance.input.inputState.value != InputState.World  ||  
            Contexts.sharedInstance.gameState.gameOver.value  ||  
            !gameObject.activeSelf) 
            return;
        
        // Killing running tweens first keeps the idle pulse and any unfinished close animation
        // from fighting the new ones.
        innerCircle.DOKill();
        innerCircle.transform.DOKill();
        innerCircle.transform.localScale = this.cachedInnerCircleScale;

        DOTween.Sequence()
            .Append(innerCircle.transform.DOScale(this.cachedInnerCircleScale * 1.1f, 0.075f).SetEase(Ease.InOutCirc))
            .Join(innerCircle.DOFade(1.0f, 0.05f));
        
        timerCircle.DOKill();
        timerCircle.transform.DOKill();

        timerCircle.DOFade(1.0f, 0.2f);

        timerCircle.transform.localScale = Vector3.zero;
        timerCircle.transform.DOScale(this.cachedInnerCircleScale * 1.1f, triggerTime * 1.3f);
    }
    
    /// <summary>
    /// Returns the inner circle to rest at half alpha and restarts the endless colour pulse only
    /// after that short sequence ends. The game-over listener also calls it with a null recognizer,
    /// which this method never reads.
    /// </summary>
    public void OnGestureEnded (SkillUITouchRecognizer obj)
    {
        innerCircle.DOKill();
        innerCircle.transform.DOKill();
        
        DOTween.Sequence()
            .Append(innerCircle.transform.DOScale(cachedInnerCircleScale, 0.075f).SetEase(Ease.Linear))
            .Join(innerCircle.DOFade(0.5f, 0.05f))
            .OnComplete(() => {
                innerCircle.DOColor(innerCirclePulseColor, 1.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo);
            });
        
        timerCircle.DOKill();
        timerCircle.DOFade(0.0f, 0.1f);
    }
   
    /// <summary>
    /// Uses the same guard as OnGestureBegan. Opening pauses the game, so the timer fade runs on
    /// unscaled time to make sure it finishes.
    /// </summary>
    public void OnGestureTriggered (SkillUITouchRecognizer obj)
    {
        if (Contexts.sharedInstance.input.inputState.value != InputState.World  ||  
            Contexts.sharedInstance.gameState.gameOver.value  ||  
            !gameObject.activeSelf)
            return;
       
        OpenSkillUI();

        innerCircle.DOKill();
        innerCircle.DOFade(0.5f, 0.0f);
        
        timerCircle.DOKill();
        timerCircle.DOFade(0.0f, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// Called on every move after the trigger. A None direction maps to no orb, so every orb is
    /// unhighlighted; otherwise only the orb at the direction's index is highlighted.
    /// </summary>
    public void OnGestureRecognized (SkillUITouchRecognizer obj)
    {
        SkillOrb2 _newOrb = obj.slideDirection == SkillUIGestureRecognizer.SlideDirections.None ? null : GetOrbInDirection(obj.slideDirection);
        if (_newOrb != null  &&  selectedOrb != _newOrb) {
            GetSpellInDirection(obj.slideDirection);
        }
        selectedOrb = _newOrb;
        for (int i = 0, iLen = orbs.Length; i < iLen; ++i) {
            orbs[i].SetSelected(orbs[i] == _newOrb);
        }
    }

    /// <summary>
    /// Casts the equipped spell in the release direction for player one, using its data and level,
    /// and then always closes the ring. A direction with no index gives a null spell, so the ring
    /// just closes.
    /// </summary>
    public void OnGestureComplete (SkillUITouchRecognizer obj)
    {
        SpellAttained spell = GetSpellInDirection(obj.slideDirection);
        if (spell != null) {
            GetOrbInDirection(obj.slideDirection);
            GameEntity player1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

            Contexts.sharedInstance.combat.CreateSpellCommand(player1Entity, spell.data, spell.level);
        }
        
        CloseSkillUI();
        
        innerCircle.DOKill();
        // The colour is reset before the pulse restarts, so each loop starts from the resting
        // colour.
        innerCircle.color = innerCircleColor;
        innerCircle.DOColor(innerCirclePulseColor, 1.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo);
        
        timerCircle.DOKill();
        timerCircle.DOFade(0, 0.1f);
    }
    
    /// <summary>
    /// Closes without casting and restores the idle circle look, the same way OnGestureComplete
    /// does.
    /// </summary>
    public void OnGestureCancelled (SkillUITouchRecognizer obj)
    {
        CloseSkillUI();
        
        innerCircle.DOKill();
        innerCircle.color = innerCircleColor;
        innerCircle.DOColor(innerCirclePulseColor, 1.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo);
        
        timerCircle.DOKill();
        timerCircle.DOFade(0, 0.1f);
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Pair with RemoveGestureCallbacks on the same recognizer; gestureTriggeringEvent is not
    /// subscribed here.
    /// </summary>
    public void AddGestureCallbacks(SkillUITouchRecognizer recognizer)
    {
        recognizer.gestureBeganEvent += OnGestureBegan;
        recognizer.gestureEndedEvent += OnGestureEnded;
        recognizer.gestureTriggeredEvent += OnGestureTriggered;
        recognizer.gestureRecognizedEvent += OnGestureRecognized;
        recognizer.gestureCompleteEvent += OnGestureComplete;
        recognizer.gestureCancelledEvent += OnGestureCancelled;
    }

    public void RemoveGestureCallbacks(SkillUITouchRecognizer recognizer)
    {
        recognizer.gestureBeganEvent -= OnGestureBegan;
        recognizer.gestureEndedEvent -= OnGestureEnded;
        recognizer.gestureTriggeredEvent -= OnGestureTriggered;
        recognizer.gestureRecognizedEvent -= OnGestureRecognized;
        recognizer.gestureCompleteEvent -= OnGestureComplete;
        recognizer.gestureCancelledEvent -= OnGestureCancelled;
    }
    #endregion

    #region Private Methods

    public void OnSwapOccurred () {
    }

    /// <summary>
    /// Returns null for directions with no index; otherwise it reads the cat or dog equipped list,
    /// so the index must be below that array's length.
    /// </summary>
    SpellAttained GetSpellInDirection(SkillUIGestureRecognizer.SlideDirections direction)
    {
        int index = GetSkillIndexInDirection(direction);

        EquippedSpellsComponent equippedSpells = Contexts.sharedInstance.gameState.equippedSpells;
        if (index == -1)
            return null;
        
        if (Contexts.sharedInstance.gameState.isPlayer1Cat) {
            return equippedSpells.catSpells[index];
        }
        return equippedSpells.dogSpells[index];
    }
    
    SkillOrb2 GetOrbInDirection(SkillUIGestureRecognizer.SlideDirections direction)
    {
        int index = GetSkillIndexInDirection(direction);
        if (index == -1)
            return null;
        
        return orbs[index];
    }
    
    /// <summary>
    /// Expects at least four orbs and four equipped slots; slot i goes to orb i, and all selections
    /// are cleared.
    /// </summary>
    void UpdateSkillOrbs()
    {
        EquippedSpellsComponent equippedSpells = Contexts.sharedInstance.gameState.equippedSpells;
        SpellAttained[] spells = Contexts.sharedInstance.gameState.isPlayer1Cat ? equippedSpells.catSpells : equippedSpells.dogSpells;
        for (int i = 0; i < 4; i++) {
            orbs[i].SetSpell(spells[i], 0);
            orbs[i].SetSelected(false);
        }
    }
    
    /// <summary>
    /// Fixed order Up, Right, Down, Left, matching the orb and spell slot indices; combined or
    /// diagonal flags return -1.
    /// </summary>
    int GetSkillIndexInDirection(SkillUIGestureRecognizer.SlideDirections direction)
    {
        switch (direction) {
            case SkillUIGestureRecognizer.SlideDirections.Up:
                return 0;
            case SkillUIGestureRecognizer.SlideDirections.Right:
                return 1;
            case SkillUIGestureRecognizer.SlideDirections.Down:
                return 2;
            case SkillUIGestureRecognizer.SlideDirections.Left:
                return 3;
            default:
                return -1;
        }
    }
    #endregion

    #region Entitas Event Handler Methods
    /// <summary>
    /// Ending the game mid-hold resets the inner and timer circles as if the touch had ended.
    /// </summary>
    void IGameOverListener.OnGameOver (GameStateEntity entity, bool value) {
        if (value) {
            OnGestureEnded(null);
        }
    }

    /// <summary>
    /// Hides the ring indoors or when no spell has been attained, and shows it otherwise, whatever
    /// the input type.
    /// </summary>
    void IEnvironmentListener.OnEnvironment(GameStateEntity entity, CQ2.Environment value)
    {
        if (value == CQ2.Environment.Interior  ||  Contexts.sharedInstance.gameState.spellsAttainedList.value.Count == 0) {
            gameObject.SetActive(false);
        }
        else {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Acts only under touch input, where the ring is visible exactly when at least one spell is
    /// attained.
    /// </summary>
    void ISpellsAttainedListListener.OnSpellsAttainedList (GameStateEntity entity, System.Collections.Generic.List<SpellAttained> value)
    {
        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch) {
            gameObject.SetActive(value.Count > 0);
        }
    }

    /// <summary>
    /// Shows the ring only for touch input with at least one spell attained; any other input type
    /// hides it.
    /// </summary>
    void IAnyInputSystemTypeListener.OnAnyInputSystemType (InputEntity entity, InputSystemType value)
    {
        gameObject.SetActive(value == InputSystemType.Touch  &&  Contexts.sharedInstance.gameState.spellsAttainedList.value.Count > 0);
    }
    #endregion
}
