/*
 * Shows one save slot. SetData fills labels, character previews and badges from a SavedGame, while
 * SetEmptyData blanks the slot. Pointer clicks and UI input actions both end in Submit or Delete,
 * which dispatch relays carrying this panel and its savedGame. Show caches the rect's pose so
 * PlayNegativeSubmit can shake from a known rest position, and UpdateView pulses the glow while
 * the slot is selected.
 */
using System;
using System.Globalization;
using DG.Tweening;
using I2.Loc;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SaveFileInfoPanel : InventoryMenuItem
{
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private TextMeshProUGUI deviceName;

    [SerializeField]
    private TextMeshProUGUI lastSaveDate;

    [SerializeField]
    private TextMeshProUGUI level;

    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private Image panel;

    [SerializeField]
    private ButtonHint buttonHint;

    [SerializeField]
    private RawImage catImage;

    [SerializeField]
    private RawImage dogImage;

    [SerializeField]
    private CharacterRenderCamera catRenderCamera;

    [SerializeField]
    private CharacterRenderCamera dogRenderCamera;

    [SerializeField]
    private Image glow;

    [SerializeField]
    private AnimatedButton animatedButton;

    [SerializeField]
    private InventoryCharacterRenderer characterRenderer;

    [Header("[ New Game Plus ]")]
    [SerializeField]
    private GameObject newGamePlusGroup;

    [SerializeField]
    private TextMeshProUGUI newGamePlusLevel;

    [Header("[ Mew Game ]")]
    [SerializeField]
    private GameObject mewGameGroup;

    [SerializeField]
    private Image[] iconRow1;

    [SerializeField]
    private Image[] iconRow2;

    [Header("[ Story Mode ]")]
    [SerializeField]
    private GameObject storyModeGroup;

    [SerializeField]
    private TextMeshProUGUI inProgressOrCompleteText;

    [SerializeField]
    private Graphic[] graphics;

    /// <summary>
    /// Rest pose captured by Show. PlayNegativeSubmit restores it before and after each shake so
    /// that repeated shakes don't drift.
    /// </summary>
    private Vector3 cachedLocalScale;
    private Vector2 cachedAnchoredPosition;

    /// <summary>
    /// Null after SetEmptyData, so submit and delete listeners receive null for an empty slot.
    /// </summary>
    public SavedGame savedGame { get; private set; }

    public Relay<SaveFileInfoPanel, SavedGame> OnMenuItemSubmit = new Relay<SaveFileInfoPanel, SavedGame>();
    public Relay<SaveFileInfoPanel, SavedGame> OnMenuItemDelete = new Relay<SaveFileInfoPanel, SavedGame>();

    void Awake()
    {
        // The glow starts invisible and fades in only through UpdateView; character rendering
        // waits for Show.
        glow.SetAlpha(0.0f);
        this.characterRenderer.Disable();
        this.animatedButton.enableButtonUpdate = false;
    }

    public void SetData(SavedGame savedGame)
    {
        this.savedGame = savedGame;
        deviceName.text = savedGame.metadata.deviceName;

        bool isError = false;
        // An unreadable save shows an error notice in a fixed red instead of a date and level, and
        // is greyed out further down.
        if (savedGame.metadata.version == SaveFileVersion.ERROR)
        {
            lastSaveDate.text = ScriptLocalization.Script.FILE_ERROR_READ_NOTIFICATION;
            lastSaveDate.color = new Color32(0xF1, 0x00, 0x5A, 0xFF);
            level.text = " ";

            isError = true;
        }
        else
        {
            // The "G" pattern prints the current culture's short date followed by its long time.
            lastSaveDate.text = savedGame.metadata.modificationDate.ToString("G", CultureInfo.CurrentCulture);
            lastSaveDate.color = Color.white;
            level.text = string.Format(ScriptLocalization.Script.LEVEL_FORMAT,
                                       savedGame.level);
        }

        catRenderCamera.Equip(savedGame.catEquipment);

        dogRenderCamera.Equip(savedGame.dogEquipment);

        // Colours and alpha are reset first because SetEmptyData or SetGreyOut may have dimmed
        // this reused panel.
        catImage.color = Color.white;
        dogImage.color = Color.white;

        SetGraphicsAlpha(1.0f);

        if (isError)
        {
            // Runs after that reset so that the grey-out wins for error saves.
            SetGreyOut();
        }

        if (!savedGame.isMewGame)
        {
            // For normal saves the label is visible only once the final quest is completed, and it
            // uses the royal element colour on New Game Plus. The IN_PROGRESS text is set but
            // stays hidden.
            inProgressOrCompleteText.text = savedGame.isFinalQuestCompleted
                ? ScriptLocalization.Script.COMPLETE
                : ScriptLocalization.Script.IN_PROGRESS;
            inProgressOrCompleteText.color = savedGame.isNewGamePlus
                ? SingletonScriptableObject<InventoryConfig>.Instance.royalElementColor
                : Color.white;
            inProgressOrCompleteText.gameObject.SetActive(savedGame.isFinalQuestCompleted);
        }
        else
        {
            inProgressOrCompleteText.text = ScriptLocalization.Script.COMPLETE;
            inProgressOrCompleteText.color = Color.white;
            // Mew Game saves show COMPLETE only after their rewards have been received.
            inProgressOrCompleteText.gameObject.SetActive(savedGame.mewGameInfo.receivedRewards);
        }

        // Show New Game Plus indicator
        var hasNewGamePlus = savedGame.isNewGamePlus;
        newGamePlusGroup.SetActive(hasNewGamePlus);
        if (hasNewGamePlus)
        {
            // For example, newGamePlusLevel 2 reads "+2".
            newGamePlusLevel.text = string.Format("+{0}", savedGame.newGamePlusLevel);
        }

        // Show Mew's Game element row
        var isMewGame = savedGame.isMewGame;
        mewGameGroup.SetActive(isMewGame);
        if (isMewGame)
        {
            // Hides the first four icons of each row, so both rows need at least four images.
            for (var i = 0; i < 4; i++)
            {
                iconRow1[i].gameObject.SetActive(false);
                iconRow2[i].gameObject.SetActive(false);
            }

            var n = 0;
            // Enum.GetValues returns the flags sorted by numeric value, so the icons appear in
            // that order.
            var flags = (MewGameFlags[])Enum.GetValues(typeof(MewGameFlags));
            foreach (var flag in flags)
            {
                switch (flag)
                {
                    // None and All are skipped, so only the other flag values can become icons.
                    case MewGameFlags.None:
                    case MewGameFlags.All:
                        continue;
                }

                if (!savedGame.mewGameFlags.HasFlag(flag))
                {
                    continue;
                }

                n++;
                var arr = n <= 4 ? iconRow1 : iconRow2;
                // n counts shown icons from 1 and the slot is n % 4. The first three icons fill
                // iconRow1 slots 1 to 3 and the fourth takes iconRow1[0]. The fifth goes to
                // iconRow2[1] and the eighth to iconRow2[0].
                var i = n % 4;
                var icon = arr[i];
                // Each icon takes its sprite from the modifier database entry for its flag and is
                // resized to that sprite before it is shown.
                icon.sprite = MeowdifierDatabase.Instance.GetEntry(flag).icon;
                icon.SetNativeSize();
                icon.gameObject.SetActive(true);
            }
        }

        // Show Story Mode badge
        storyModeGroup.SetActive(savedGame.gameDifficulty == GameDifficulty.Story);
    }

    public void SetEmptyData(bool isNewGameMode)
    {
        // Clearing savedGame makes Submit and Delete dispatch null for this slot.
        savedGame = null;
        deviceName.text = string.Empty;
        lastSaveDate.text = string.Empty;
        level.text = ScriptLocalization.Script.SAVEDGAME_EMPTY;
        catRenderCamera.ResetEquip();
        dogRenderCamera.ResetEquip();

        catImage.color = Color.gray;
        dogImage.color = Color.gray;

        // Empty slots keep full alpha when isNewGameMode is true and drop to half alpha otherwise.
        SetGraphicsAlpha(isNewGameMode ? 1.0f : 0.5f);

        newGamePlusGroup.SetActive(false);
        inProgressOrCompleteText.gameObject.SetActive(false);
        mewGameGroup.SetActive(false);
        storyModeGroup.SetActive(false);
    }

    public void Show()
    {
        // Must run before PlayNegativeSubmit; otherwise that method restores these fields' zero
        // defaults.
        cachedLocalScale = rectTransform.localScale;
        cachedAnchoredPosition = rectTransform.anchoredPosition;
        this.characterRenderer.Enable();
    }

    public void Hide()
    {
        this.characterRenderer.Disable();

        // Stops any running glow tween so a looping fade doesn't continue on a hidden panel.
        glow.DOKill();
    }

    void OnEnable()
    {
        // Listeners are added here and removed in OnDisable with the same method references,
        // keeping the subscriptions paired.
        panel.OnPointerEnterAsRelay().AddListener(panel_OnPointerEnter);
        panel.OnPointerExitAsRelay().AddListener(panel_OnPointerExit);
        panel.OnPointerClickAsRelay().AddListener(panel_OnPointerClick);
        panel.OnPointerDownAsRelay().AddListener(panel_OnPointerDown);
        panel.OnPointerUpAsRelay().AddListener(panel_OnPointerUp);

        catRenderCamera.SetDefaultSkinData(SingletonScriptableObject<InventoryConfig>.Instance.catDefaultSkinData);
        dogRenderCamera.SetDefaultSkinData(SingletonScriptableObject<InventoryConfig>.Instance.dogDefaultSkinData);
    }

    void OnDisable()
    {
        panel.OnPointerEnterAsRelay().RemoveListener(panel_OnPointerEnter);
        panel.OnPointerExitAsRelay().RemoveListener(panel_OnPointerExit);
        panel.OnPointerClickAsRelay().RemoveListener(panel_OnPointerClick);
        panel.OnPointerDownAsRelay().RemoveListener(panel_OnPointerDown);
        panel.OnPointerUpAsRelay().RemoveListener(panel_OnPointerUp);
    }

    void panel_OnPointerEnter(PointerEventData eventData)
    {
        // Hovering forwards to the base menu item's enter relay; exit, press and release do
        // nothing.
        OnPointerEnterRelay.Dispatch(eventData);
    }

    void panel_OnPointerExit(PointerEventData eventData)
    {
    }

    void panel_OnPointerClick(PointerEventData eventData)
    {
        // Only the left button submits; other buttons fall through the switch.
        switch (eventData.button)
        {
            case PointerEventData.InputButton.Left:
                Submit();
                break;
        }
    }

    void panel_OnPointerDown(PointerEventData eventData)
    {
        switch (eventData.button)
        {
        }
    }

    void panel_OnPointerUp(PointerEventData eventData)
    {
        switch (eventData.button)
        {
        }
    }

    void submitButton_OnPointerClick(PointerEventData eventData)
    {
        switch (eventData.button)
        {
            case PointerEventData.InputButton.Left:
                Submit();
                break;
        }
    }

    public override void UpdateView()
    {
        if (isSelected)
        {
            buttonHint.Show();
        }
        else
        {
            buttonHint.Hide();
        }

        if (isSelected)
        {
            // Kills any earlier tween and restarts from alpha 0, then fades between 0 and 1 every
            // 0.5 s without end (-1 loops, yoyo).
            glow.DOKill();
            glow.SetAlpha(0.0f);
            glow.DOFade(1f, 0.5f)
                .SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            glow.DOKill();
            // Fades from the current alpha to 0 over 0.5 s.
            glow.DOFade(0f, 0.5f);
        }
    }

    public override bool HandleInput(int playerId, UIInputActions action)
    {
        // Submit dispatches OnMenuItemSubmit and the Sort action dispatches OnMenuItemDelete. True
        // tells the caller the action was consumed; false lets others handle it.
        switch (action)
        {
            case UIInputActions.Submit:
                Submit();
                return true;

            case UIInputActions.Sort:
                Delete();
                return true;

            default:
                return false;
        }
    }

    void Submit()
    {
        OnMenuItemSubmit.Dispatch(this, savedGame);
    }

    void Delete()
    {
        OnMenuItemDelete.Dispatch(this, savedGame);
    }

    public void PlayNegativeSubmit()
    {
        // Snaps back to the rest pose first so that an interrupted earlier shake doesn't shift the
        // base position.
        rectTransform.localScale = cachedLocalScale;
        rectTransform.anchoredPosition = cachedAnchoredPosition;
        // Punches 5 units horizontally for 0.5 s with vibrato 10. SetUpdate(true) runs it on
        // unscaled time, so it also plays while timeScale is 0.
        rectTransform.DOPunchAnchorPos(new Vector2(5, 0), 0.5f, 10)
                     .SetUpdate(true)
                     .OnComplete(() =>
                     {
                         rectTransform.anchoredPosition = cachedAnchoredPosition;
                     });
        // Also plays the configured negative-button sound through the shared audio context's
        // CreateSFX.
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
    }

    public void SetGreyOut()
    {
        catImage.color = Color.gray;
        dogImage.color = Color.gray;
        SetGraphicsAlpha(0.5f);
    }

    void UpdateViewWithColor(Color color)
    {
        panel.color = color;
        deviceName.color = color;
        lastSaveDate.color = color;
        level.color = color;
    }

    void SetGraphicsAlpha(float a)
    {
        // Only graphics listed in the inspector array are faded; labels outside it keep their
        // alpha.
        foreach(var g in graphics)
        {
            g.SetAlpha(a);
        }
    }
}
