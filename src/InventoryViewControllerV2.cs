/*
 * Runs a full-screen inventory menu with Map, Equipments, Spells, RoyalArts and Options tabs. It
 * fades the menu in and out, lays out the shared panels for each tab, sends UI input to the active
 * tab's handler, and chooses which of the two character panels is enabled. Awake must run before
 * Initialize, because Initialize uses the input context that Awake stores, and TearDown removes
 * what Initialize subscribed. Show lays out the tab at once and fades in, while later tab changes
 * go through SetTabType and UpdateView with tweens. Many methods share three fields: tabType,
 * eqInventoryIsActive and activeCharacterViewControllerIndex.
 */
using Com.LuisPedroFonseca;
using ProCamera2D = Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Febucci.UI;
using Rewired;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.LowLevel;
using UnityEngine.UI;
using Entitas;
using CatQuest.Game.Meowdifier.UI;
using UnityEngine.Serialization;

public class InventoryViewControllerV2 : ComponentViewController, IUIInputListener, IGameModeListener, IAnyInputSystemTypeListener
{
    /// <summary>
    /// The tab currently shown. Show assigns it directly, but SetTabType compares against it so
    /// that re-selecting the same tab plays no animation or sound.
    /// </summary>
    public InventoryTabType tabType;
    public CanvasGroup canvasGroup;
    [SerializeField] public Canvas canvas;
    [SerializeField] TabsViewControllerV2 tabsViewController;
    [SerializeField] GridViewController gridViewController;
    [SerializeField] PagerViewController pagerViewController;
    [SerializeField] SettingsMenuViewController settingsMenuViewController;
    [SerializeField] RoyalArtsListViewController royalArtsListViewController;
    [SerializeField] RectTransform pagerViewControllerTransform;
    [SerializeField] RectTransform bottomLeftGroupTransform;
    [SerializeField] RectTransform bottomRightGroupTransform;
    [SerializeField] CanvasGroup sortButtonGroup;
    [SerializeField] GoldCounter goldCounter;
    [SerializeField] Button closeButton;
    [SerializeField] InventoryCharacterViewController leftCharacterViewController;
    [SerializeField] InventoryCharacterViewController rightCharacterViewController;
    [SerializeField] CanvasGroup blackBackgroundCanvasGroup;
    [SerializeField] InventoryCharacterRenderer characterRenderer;
    [SerializeField] Image leftEquipAnimationImage;
    [SerializeField] Image rightEquipAnimationImage;
    [SerializeField] Transform leftEquipmentEndPosition;
    [SerializeField] Transform rightEquipmentEndPosition;
    /// <summary>
    /// Objects switched on by SetInventoryActive(true) and off by SetInventoryActive(false);
    /// disableOnActive gets the opposite state. Null entries in either array are skipped.
    /// </summary>
    [SerializeField] GameObject[] enableOnActive;
    [SerializeField] GameObject[] disableOnActive;
    [SerializeField] InventoryMinimapArrows inventoryMinimapArrows;
    [SerializeField] MetaProgressionCounters metaProgressionCounters;
    [SerializeField] GameObject newGamePlusGroup;
    [SerializeField] TextMeshProUGUI newGamePlusLevel;
    [SerializeField] GameObject mewGameNineLivesGroup;
    [SerializeField] GameObject nineLivesLabelX;
    [SerializeField] TextMeshProUGUI mewGameNineLivesValue;
    [SerializeField] MeowdifierListingSubView mewGameModListing;
    [SerializeField] GameObject mewGameUIParent;

    /// <summary>
    /// Backing field for the lazy metaIcons lookup below.
    /// </summary>
    MetaIcons _metaIcons;
    /// <summary>
    /// Searches the scene by GameObject name on each access until a MetaIcons component is found,
    /// then caches it. It returns null when no such object exists, so every caller checks for null
    /// before use.
    /// </summary>
    MetaIcons metaIcons {
        get {
            if (_metaIcons == null) {
                GameObject metaIconsGameObject = GameObject.Find("MetaIcons");
                if (metaIconsGameObject != null) {
                    _metaIcons = metaIconsGameObject.GetComponent<MetaIcons>();
                }
            }
            return _metaIcons;
        }
    }

    [SerializeField] ButtonHint[] buttonHints;
    [SerializeField] ConfirmationPanelViewController confirmationPanel;
    [SerializeField] MessagePanelViewController messagePanel;
    [SerializeField] Button centerButton;

    /// <summary>
    /// Set true by Show and false by Hide as soon as they are called, not when their fades finish.
    /// </summary>
    bool isShown;
    /// <summary>
    /// False only in a mew game that has the NakedPaws flag, as computed in Show. While false, the
    /// Equipments tab uses the disabled layout, grid input is not forwarded, and both character
    /// panels stay enabled.
    /// </summary>
    bool eqInventoryIsActive;
    /// <summary>
    /// Index into characterViewControllers: 0 is the left (Cat) panel and 1 is the right (Dog)
    /// panel. The other panel is always addressed as 1 - index, so the value must stay 0 or 1.
    /// </summary>
    int activeCharacterViewControllerIndex;
    InputContext inputContext;
    /// <summary>
    /// Fixed two-slot array that Awake fills, left panel first, so that the index arithmetic above
    /// matches left and right.
    /// </summary>
    InventoryCharacterViewController[] characterViewControllers = new InventoryCharacterViewController[2];

    void Awake()
    {
        // The menu starts hidden. Show enables the canvas again, and Hide's fade completion
        // disables it.
        this.canvas.enabled = false;

        this.inputContext = Contexts.sharedInstance.input;
        // Tab clicks and shoulder-button tab changes both arrive here and go through SetTabType.
        this.tabsViewController.OnTabSelect.AddListener(this.TabsViewController_OnTabSelect);


        //controller / console inputs need to hide the close button
        if (Contexts.sharedInstance.config.platform.value == Platform.Switch
            || Contexts.sharedInstance.config.platform.value == Platform.XboxOne
            || Contexts.sharedInstance.config.platform.value == Platform.PS4)
        {
            closeButton.gameObject.SetActive(false);
        } else
        {
            closeButton.OnPointerClickAsRelay().AddListener(this.closeButton_ToggleInventory);
        }

        centerButton.OnPointerClickAsRelay().AddListener(this.centerButton_CenterOnCharacters);


        // Order matters: slot 0 must be the left panel and slot 1 the right panel for
        // activeCharacterViewControllerIndex and the 1 - index lookups to hold.
        this.characterViewControllers[0] = this.leftCharacterViewController;
        this.characterViewControllers[1] = this.rightCharacterViewController;

        this.buttonHints_UpdateView();
        this.isShown = false;

        // Puts the camera, the minimap icons and the character panels into the same closed-menu
        // state that Hide leaves them in.
        Contexts.sharedInstance.framework.cameraService.value.DisablePan();

        if (this.metaIcons != null) {
            this.metaIcons.DisableMinimapMode();
        }


        this.leftCharacterViewController.Disable();
        this.rightCharacterViewController.Disable();
        this.characterRenderer.Disable();
    }

    /// <summary>
    /// Must follow Awake, since it reads inputContext. The world camera comes from the ProCamera2D
    /// instance, so that camera must already exist. The left panel is bound to Cat and the right
    /// panel to Dog.
    /// </summary>
    public void Initialize()
    {
        this.canvas.worldCamera = ProCamera2D.ProCamera2D.Instance.GameCamera;

        this.goldCounter.Initialize();
        this.gridViewController.Initialize(this.leftCharacterViewController, this.rightCharacterViewController);

        this.leftCharacterViewController.Initialize(PlayerCharacter.Cat);
        this.rightCharacterViewController.Initialize(PlayerCharacter.Dog);

        this.leftCharacterViewController.OnItemEquipped.AddListener(this.OnLeftPanelItemEquipped);
        this.rightCharacterViewController.OnItemEquipped.AddListener(this.OnRightPanelItemEquipped);

        this.leftCharacterViewController.OnSpellEquipped.AddListener(this.OnLeftPanelSpellEquipped);
        this.rightCharacterViewController.OnSpellEquipped.AddListener(this.OnRightPanelSpellEquipped);

        this.leftCharacterViewController.OnCharacterViewClick.AddListener(this.OnLeftCharacterViewClick);
        this.rightCharacterViewController.OnCharacterViewClick.AddListener(this.OnRightCharacterViewClick);

        // Calls the handler once with the current input system type before subscribing, so the
        // button hints are correct before any change event arrives.
        this.OnAnyInputSystemType(this.inputContext.inputSystemTypeEntity, this.inputContext.inputSystemType.value);
        this.inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);

        // Camera pan-boundary updates drive which minimap arrows are shown; see
        // OnCameraBoundaryUpdated.
        Contexts.sharedInstance.framework.cameraService.value.AddPanBoundaryListener(this.OnCameraBoundaryUpdated);

        this.settingsMenuViewController.Initialize();
    }

    /// <summary>
    /// Reverses the subscriptions made in Initialize and tears down the character panels and the
    /// settings menu.
    /// </summary>
    public void TearDown()
    {
        this.leftCharacterViewController.TearDown();
        this.rightCharacterViewController.TearDown();

        this.leftCharacterViewController.OnItemEquipped.RemoveListener(this.OnLeftPanelItemEquipped);
        this.rightCharacterViewController.OnItemEquipped.RemoveListener(this.OnRightPanelItemEquipped);

        this.leftCharacterViewController.OnSpellEquipped.RemoveListener(this.OnLeftPanelSpellEquipped);
        this.rightCharacterViewController.OnSpellEquipped.RemoveListener(this.OnRightPanelSpellEquipped);

        this.leftCharacterViewController.OnCharacterViewClick.RemoveListener(this.OnLeftCharacterViewClick);
        this.rightCharacterViewController.OnCharacterViewClick.RemoveListener(this.OnRightCharacterViewClick);

        this.inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);

        Contexts.sharedInstance.framework.cameraService.value.RemovePanBoundaryListener(this.OnCameraBoundaryUpdated);

        this.settingsMenuViewController.Teardown();
    }

    public bool IsShown() => this.isShown;

    public void UpdateGameModeToggleItem(bool enabled) {
        this.settingsMenuViewController.UpdateGameModeToggleItem(enabled);
    }

    void TabsViewController_OnTabSelect(InventoryTabType tabType)
    {
        this.SetTabType(tabType);
    }

    /// <summary>
    /// The tween, grid update and tab sound only happen when the tab actually changes.
    /// SetInventoryActive runs every time. For Equipments with eqInventoryIsActive false it runs
    /// after UpdateView, so the grid that the disabled layout showed is hidden again at once.
    /// </summary>
    void SetTabType(InventoryTabType tabType)
    {
        if (this.tabType != tabType)
        {
            this.tabType = tabType;
            this.tabsViewController.SetTabType(tabType);
            this.gridViewController.SetTabType(tabType);
            
            this.UpdateView(0.25f);

            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.tabChangedSFX);
        }

        if (tabType == InventoryTabType.Equipments) {
            SetInventoryActive(eqInventoryIsActive);
        } else {
            SetInventoryActive(true);
        }
    }

    /// <summary>
    /// Opens the menu on the given tab. The tab layout is applied instantly, and only the canvas
    /// alpha fades over t seconds.
    /// </summary>
    public void Show(InventoryTabType tabType = InventoryTabType.Map, float t = 0.25f)
    {
        this.goldCounter.UpdateView();
        // DOKill with complete set to true jumps any running fade to its end and fires its
        // callback. A pending Hide completion, which disables the canvas, therefore runs now
        // instead of after the canvas is re-enabled below.
        this.canvasGroup.DOKill(true);
        this.canvas.enabled = true;

        // Example: in a normal game isMewGame is false, so the flag is true. In a mew game it is
        // false only when mewGameFlags contains NakedPaws.
        this.eqInventoryIsActive = !Contexts.sharedInstance.gameState.isMewGame || !Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.NakedPaws);

        // Assigns the tab directly instead of calling SetTabType, so opening the menu plays no
        // tab-change sound and no tweens.
        this.tabType = tabType;
        this.tabsViewController.SetTabType(tabType);
        this.gridViewController.SetTabType(tabType);
        this.ShowForTabType(tabType);

        // SetUpdate(true) runs the tween on unscaled time, so the fade still finishes when the
        // game time scale is zero. The UI input state is pushed only when the fade completes.
        this.canvasGroup.DOFade(1f, t).SetUpdate(true).OnComplete(() => {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
        });
        
        this.canvasGroup.interactable = true;
        this.canvasGroup.blocksRaycasts = true;

        this.isShown = true;
        // Registers for OnUIInput. Hide removes this listener.
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        this.gridViewController.Activate();

        // Player 0's character chooses the starting panel: Cat gives 0 (left), and any other
        // character gives 1 (right).
        GameEntity firstActivePlayer = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        this.activeCharacterViewControllerIndex =
            (firstActivePlayer.playerCharacter.value == PlayerCharacter.Cat) ? 0 : 1;
        // In two-player mode both panels are enabled. Otherwise only the active panel is enabled
        // and the other one is disabled.
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode()) {
            this.leftCharacterViewController.Enable(false);
            this.rightCharacterViewController.Enable(false);
        } else {
            characterViewControllers[activeCharacterViewControllerIndex].Enable(false);
            characterViewControllers[1-activeCharacterViewControllerIndex].Disable();
        }

        this.characterRenderer.Enable();
        
        Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);

        this.buttonHints_UpdateView();

        // The NG+ level text is set even when the group is hidden.
        bool isNewGamePlus = Contexts.sharedInstance.gameState.isNewGamePlus;
        this.newGamePlusGroup.SetActive(isNewGamePlus);
        this.newGamePlusLevel.SetText(Contexts.sharedInstance.gameState.newGamePlusLevel.value.ToString());

        // The nine-lives group needs both a mew game and the NineLives flag. When the final quest
        // is completed, the counter shows "-" and hides its x label instead of showing the
        // remaining lives.
        bool isMewGameWithNineLives = Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.NineLives);
        this.mewGameNineLivesGroup.SetActive(isMewGameWithNineLives);
        if (Contexts.sharedInstance.gameState.isMewGame) {
            if (Contexts.sharedInstance.gameState.savedGame.value.isFinalQuestCompleted) {
                this.nineLivesLabelX.SetActive(false);
                this.mewGameNineLivesValue.SetText("-");
            } else {
                this.nineLivesLabelX.SetActive(true);
                this.mewGameNineLivesValue.SetText(Contexts.sharedInstance.gameState.mewGameInfo.info.remainingLives.ToString());
            }
        }
        // Panels get the same equipment-enabled flag computed above, so they can tell whether
        // equipping is allowed.
        this.leftCharacterViewController.isEqInventoryActive = this.eqInventoryIsActive;
        this.rightCharacterViewController.isEqInventoryActive = this.eqInventoryIsActive;

        this.mewGameUIParent.SetActive(Contexts.sharedInstance.gameState.isMewGame);
        if (Contexts.sharedInstance.gameState.isMewGame) {
            this.mewGameModListing.listing.SetData(Contexts.sharedInstance.gameState.mewGameFlags.value);
            
        }
    }

    /// <summary>
    /// Closes the menu. Input is blocked at once, the fade runs over t seconds on unscaled time,
    /// and the canvas is disabled only when the fade ends.
    /// </summary>
    public void Hide(float t = 0.25f)
    {
        this.canvasGroup.interactable = false;
        this.canvasGroup.blocksRaycasts = false;

        this.canvasGroup.DOFade(0f, t).SetUpdate(true).OnComplete(() => {
            // The UI input state is popped only for a non-zero fade. With t = 0 the completion
            // still disables the canvas but leaves the input state stack unchanged.
            if (t > 0f) {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
            }
            this.canvas.enabled = false;
        });

        this.isShown = false;
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
        this.gridViewController.Deactivate();
        // Restores the closed-menu state that Awake also sets: no camera pan, minimap mode off,
        // both panels and the renderer disabled.
        Contexts.sharedInstance.framework.cameraService.value.DisablePan();

        if (this.metaIcons != null) {
            this.metaIcons.DisableMinimapMode();
        }

        this.leftCharacterViewController.Disable();
        this.rightCharacterViewController.Disable();
        this.characterRenderer.Disable();
        
        Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this);

        // Every tab-specific subview fades out with the same duration, whichever tab was open.
        this.inventoryMinimapArrows.Hide(t);
        this.settingsMenuViewController.Hide(t);
        this.royalArtsListViewController.Hide(t);
        this.metaProgressionCounters.Hide(t);
        this.mewGameModListing.Hide(t);
    }

    /// <summary>
    /// Shows or hides the equipment-related objects as a group. An inactive inventory also hides
    /// the grid instantly, with no fade.
    /// </summary>
    void SetInventoryActive(bool active) {
        for (int i = 0; i < enableOnActive.Length; i++)
        {
            if (enableOnActive[i] != null)
            {
                enableOnActive[i].SetActive(active);
            }
        }

        for (int i = 0; i < disableOnActive.Length; i++)
        {
            if (disableOnActive[i] != null)
            {
                disableOnActive[i].SetActive(!active);
            }
        }

        if (!active) {
            this.gridViewController.Hide(0f);
        }
    }

    /// <summary>
    /// Switches which character panel is enabled. In two-player mode both panels are simply
    /// re-enabled and no swap happens. In single-player mode on a disabled Equipments tab it
    /// returns early, before the sound and the view refresh.
    /// </summary>
    void ToggleActiveCharacterViewController()
    {
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode()) {
            this.leftCharacterViewController.Enable(false);
            this.rightCharacterViewController.Enable(false);
        } else {
            if (this.tabType == InventoryTabType.Equipments && !eqInventoryIsActive) {
                return;
            }
            // Example: with index 0 the left panel is the previous one, the index becomes 1, and
            // the right panel is enabled.
            var previousActiveCharacterViewController = characterViewControllers[activeCharacterViewControllerIndex];

            this.activeCharacterViewControllerIndex = 1 - this.activeCharacterViewControllerIndex;
            var nextActiveCharacterViewController = characterViewControllers[activeCharacterViewControllerIndex];

            // Whether the outgoing panel was in spell-equip mode is passed to the incoming panel's
            // Enable.
            bool nextSelectedByController = previousActiveCharacterViewController.isInSpellEquipMode;
            previousActiveCharacterViewController.Disable();
            nextActiveCharacterViewController.Enable(nextSelectedByController);
        }

        // Both branches that reach this point play the button sound and refresh both panels.
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);

        this.leftCharacterViewController.UpdateView();
        this.rightCharacterViewController.UpdateView();
    }

    /// <summary>
    /// Animated counterpart of ShowForTabType. It applies the per-tab layout over t seconds, sets
    /// which character panels are enabled for grid tabs, then runs the steps shared by all tabs.
    /// </summary>
    void UpdateView(float t)
    {
        switch (this.tabType)
        {
            case InventoryTabType.Map:
                // Tabs without a grid reset the pager with SetValues(0, -1).
                this.pagerViewController.SetValues(0, -1);
                this.pagerViewController.UpdateView();

                this.PlayAnimationForMapTab(t);
                break;

            case InventoryTabType.Equipments:
                // With equipment active, single-player enables only the selected panel and
                // two-player enables both.
                if (eqInventoryIsActive) {
                    this.PlayAnimationForEquipmentsTab(t);
                    if (!Contexts.sharedInstance.gameState.IsTwoPlayerMode()) {
                        characterViewControllers[activeCharacterViewControllerIndex].Enable(false);
                        characterViewControllers[1-activeCharacterViewControllerIndex].Disable();
                    } else {
                        characterViewControllers[activeCharacterViewControllerIndex].Enable(false);
                        characterViewControllers[1-activeCharacterViewControllerIndex].Enable(false);
                    }
                } else {
                    // On the disabled Equipments tab both panels are enabled, even in
                    // single-player.
                    this.PlayAnimationForDisabledEquipmentsTab(t);
                    characterViewControllers[activeCharacterViewControllerIndex].Enable(false);
                    characterViewControllers[1-activeCharacterViewControllerIndex].Enable(false);
                }
                break;

            case InventoryTabType.Spells:
                this.PlayAnimationForSpellsTab(t);
                if (!Contexts.sharedInstance.gameState.IsTwoPlayerMode()) {
                    characterViewControllers[activeCharacterViewControllerIndex].Enable(false);
                    characterViewControllers[1-activeCharacterViewControllerIndex].Disable();
                } else {
                    characterViewControllers[activeCharacterViewControllerIndex].Enable(false);
                    characterViewControllers[1-activeCharacterViewControllerIndex].Enable(false);
                }
                break;

            case InventoryTabType.RoyalArts:
                this.pagerViewController.SetValues(0, -1);
                this.pagerViewController.UpdateView();

                this.PlayAnimationForRoyalArtsTab(t);
                break;

            case InventoryTabType.Options:
                this.pagerViewController.SetValues(0, -1);
                this.pagerViewController.UpdateView();

                this.PlayAnimationForSettingsTab(t);
                break;
        }

        // Every tab also updates both character panels and the center button.
        this.PlayAnimationForTabType(t);

        // Only the Map tab inside an Overworld scene uncovers the map: camera pan is on, the black
        // backdrop fades to 0 and the edge arrows show. The Map tab in any other scene type keeps
        // the backdrop opaque.
        if (this.tabType == InventoryTabType.Map &&
            ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld)
        {
            Contexts.sharedInstance.framework.cameraService.value.EnablePan();
            this.blackBackgroundCanvasGroup.DOFade(0f, 0.25f).SetUpdate(true);
            this.inventoryMinimapArrows.Show(t);

            if (this.metaIcons != null) {
                this.metaIcons.EnableMinimapMode();
            }
        }
        else
        {
            Contexts.sharedInstance.framework.cameraService.value.DisablePan();
            // Kills a fade-to-0 that may still be running so it cannot override this fade to 1.
            this.blackBackgroundCanvasGroup.DOKill();
            this.blackBackgroundCanvasGroup.DOFade(1f, 0.25f).SetUpdate(true);
            this.inventoryMinimapArrows.Hide(t);
        }

        // The meta-progression counters and the mew-game modifier listing show on the Map tab
        // whatever the scene type.
        if (this.tabType == InventoryTabType.Map) {
            this.metaProgressionCounters.Show(t);
            this.mewGameModListing.Show(t);
        } else {
            this.metaProgressionCounters.Hide(t);
            this.mewGameModListing.Hide(t);
        }
    }

    /// <summary>
    /// Passes the tab to both character panels. The center-on-characters button exists only on the
    /// overworld map.
    /// </summary>
    void PlayAnimationForTabType(float t) {
        this.leftCharacterViewController.ShowForTabType(this.tabType, t);
        this.rightCharacterViewController.ShowForTabType(this.tabType, t);

        this.centerButton.gameObject.SetActive(this.tabType == InventoryTabType.Map && ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld);
    }

    /// <summary>
    /// Map layout: the pager goes to y -430 and both bottom groups to y -250, the gold counter
    /// shows, the sort buttons are hidden and unclickable, and the grid, settings and royal arts
    /// views are hidden. With t &lt;= 0 the values are set directly instead of through zero-length
    /// tweens.
    /// </summary>
    void PlayAnimationForMapTab(float t)
    {
        if (t <= 0f) {
            this.pagerViewControllerTransform.anchoredPosition = new Vector2(0f, -430f);
            this.bottomLeftGroupTransform.anchoredPosition = new Vector2(0f, -250f);
            this.bottomRightGroupTransform.anchoredPosition = new Vector2(0f, -250f);

            this.goldCounter.canvasGroup.alpha = 1f;
            this.sortButtonGroup.alpha = 0f;
            this.sortButtonGroup.blocksRaycasts = false;

            this.gridViewController.Hide(0f);
            this.settingsMenuViewController.Hide(0f);
            this.royalArtsListViewController.Hide(0f);

            this.blackBackgroundCanvasGroup.alpha = 0f;

            return;
        }

        this.pagerViewControllerTransform.DOAnchorPosY(-430f, t).SetUpdate(true);
        this.bottomLeftGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);
        this.bottomRightGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);

        this.goldCounter.canvasGroup.DOFade(1f, t).SetUpdate(true);
        this.sortButtonGroup.DOFade(0f, t).SetUpdate(true);
        // Raycast blocking is set at once while the alpha fades, so the sort buttons stop taking
        // clicks before they finish fading out.
        this.sortButtonGroup.blocksRaycasts = false;

        this.gridViewController.Hide(t);
        this.settingsMenuViewController.Hide(t);
        this.royalArtsListViewController.Hide(t);

        this.blackBackgroundCanvasGroup.DOFade(0f, t).SetUpdate(true);
    }

    /// <summary>
    /// Equipments layout: the pager goes to y -230 and the bottom groups to y 0, the gold fades
    /// out, and the sort buttons become visible and clickable. There is no t &lt;= 0 branch, so
    /// ShowForTabType gets zero-duration tweens here.
    /// </summary>
    void PlayAnimationForEquipmentsTab(float t)
    {
        this.pagerViewControllerTransform.DOAnchorPosY(-230f, t).SetUpdate(true);
        this.bottomLeftGroupTransform.DOAnchorPosY(0f, t).SetUpdate(true);
        this.bottomRightGroupTransform.DOAnchorPosY(0f, t).SetUpdate(true);

        this.goldCounter.canvasGroup.DOFade(0f, t).SetUpdate(true);
        this.sortButtonGroup.DOFade(1f, t).SetUpdate(true);
        this.sortButtonGroup.blocksRaycasts = true;

        this.gridViewController.Show(t);
        this.settingsMenuViewController.Hide(t);
        this.royalArtsListViewController.Hide(t);

        this.blackBackgroundCanvasGroup.DOFade(1f, t).SetUpdate(true);
    }

    /// <summary>
    /// Used when equipping is disabled. It takes the Map positions and gold and sort settings, but
    /// shows the grid with an opaque black backdrop.
    /// </summary>
    void PlayAnimationForDisabledEquipmentsTab(float t)
    {
        if (t <= 0f) {
            this.pagerViewControllerTransform.anchoredPosition = new Vector2(0f, -430f);
            this.bottomLeftGroupTransform.anchoredPosition = new Vector2(0f, -250f);
            this.bottomRightGroupTransform.anchoredPosition = new Vector2(0f, -250f);

            this.goldCounter.canvasGroup.alpha = 1f;
            this.sortButtonGroup.alpha = 0f;
            this.sortButtonGroup.blocksRaycasts = false;

            this.gridViewController.Show(0f);
            this.settingsMenuViewController.Hide(0f);
            this.royalArtsListViewController.Hide(0f);

            this.blackBackgroundCanvasGroup.alpha = 1f;

            return;
        }

        this.pagerViewControllerTransform.DOAnchorPosY(-430f, t).SetUpdate(true);
        this.bottomLeftGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);
        this.bottomRightGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);

        this.goldCounter.canvasGroup.DOFade(1f, t).SetUpdate(true);
        this.sortButtonGroup.DOFade(0f, t).SetUpdate(true);
        this.sortButtonGroup.blocksRaycasts = false;

        this.gridViewController.Show(t);
        this.settingsMenuViewController.Hide(t);
        this.royalArtsListViewController.Hide(t);

        this.blackBackgroundCanvasGroup.DOFade(1f, t).SetUpdate(true);
    }

    /// <summary>
    /// Same positions as Equipments, but both the gold counter and the sort buttons are hidden.
    /// </summary>
    void PlayAnimationForSpellsTab(float t)
    {
        this.pagerViewControllerTransform.DOAnchorPosY(-230f, t).SetUpdate(true);
        this.bottomLeftGroupTransform.DOAnchorPosY(0f, t).SetUpdate(true);
        this.bottomRightGroupTransform.DOAnchorPosY(0f, t).SetUpdate(true);

        this.goldCounter.canvasGroup.DOFade(0f, t).SetUpdate(true);
        this.sortButtonGroup.DOFade(0f, t).SetUpdate(true);
        this.sortButtonGroup.blocksRaycasts = false;

        this.gridViewController.Show(t);
        this.settingsMenuViewController.Hide(t);
        this.royalArtsListViewController.Hide(t);

        this.blackBackgroundCanvasGroup.DOFade(1f, t).SetUpdate(true);
    }

    /// <summary>
    /// Map-style positions with the settings menu shown and the other views hidden over an opaque
    /// backdrop.
    /// </summary>
    void PlayAnimationForSettingsTab(float t)
    {
        if (t <= 0f) {
            this.pagerViewControllerTransform.anchoredPosition = new Vector2(0f, -430f);
            this.bottomLeftGroupTransform.anchoredPosition = new Vector2(0f, -250f);
            this.bottomRightGroupTransform.anchoredPosition = new Vector2(0f, -250f);

            this.goldCounter.canvasGroup.alpha = 1f;
            this.sortButtonGroup.alpha = 0f;
            this.sortButtonGroup.blocksRaycasts = false;

            this.gridViewController.Hide(0f);
            this.settingsMenuViewController.Show(0f);
            this.royalArtsListViewController.Hide(0f);

            this.blackBackgroundCanvasGroup.alpha = 1f;

            return;
        }

        this.pagerViewControllerTransform.DOAnchorPosY(-430f, t).SetUpdate(true);
        this.bottomLeftGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);
        this.bottomRightGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);

        this.goldCounter.canvasGroup.DOFade(1f, t).SetUpdate(true);
        this.sortButtonGroup.DOFade(0f, t).SetUpdate(true);
        this.sortButtonGroup.blocksRaycasts = false;

        this.gridViewController.Hide(t);
        this.settingsMenuViewController.Show(t);
        this.royalArtsListViewController.Hide(t);

        this.blackBackgroundCanvasGroup.DOFade(1f, t).SetUpdate(true);
    }

    /// <summary>
    /// Map-style positions with the royal arts list shown and the other views hidden over an opaque
    /// backdrop.
    /// </summary>
    void PlayAnimationForRoyalArtsTab(float t) {
        if (t <= 0f) {
            this.pagerViewControllerTransform.anchoredPosition = new Vector2(0f, -430f);
            this.bottomLeftGroupTransform.anchoredPosition = new Vector2(0f, -250f);
            this.bottomRightGroupTransform.anchoredPosition = new Vector2(0f, -250f);

            this.goldCounter.canvasGroup.alpha = 1f;
            this.sortButtonGroup.alpha = 0f;
            this.sortButtonGroup.blocksRaycasts = false;

            this.gridViewController.Hide(0f);
            this.settingsMenuViewController.Hide(0f);
            this.royalArtsListViewController.Show(0f);

            this.blackBackgroundCanvasGroup.alpha = 1f;
            return;
        }

        this.pagerViewControllerTransform.DOAnchorPosY(-430f, t).SetUpdate(true);
        this.bottomLeftGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);
        this.bottomRightGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);

        this.goldCounter.canvasGroup.DOFade(1f, t).SetUpdate(true);
        this.sortButtonGroup.DOFade(0f, t).SetUpdate(true);
        this.sortButtonGroup.blocksRaycasts = false;

        this.gridViewController.Hide(t);
        this.settingsMenuViewController.Hide(t);
        this.royalArtsListViewController.Show(t);

        this.blackBackgroundCanvasGroup.DOFade(1f, t).SetUpdate(true);
    }

    /// <summary>
    /// The tab's handler sees input first: the grid for Equipments and Spells, the settings menu
    /// for Options, and nothing for Map and RoyalArts. The switch below only runs when no handler
    /// exists or the handler returns false.
    /// </summary>
    void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        this.buttonHints_UpdateView();

        IInputHandler currentInputHandler = null;
        if (this.tabType == InventoryTabType.Equipments || this.tabType == InventoryTabType.Spells) {
            currentInputHandler = this.gridViewController;
        }
        if (this.tabType == InventoryTabType.Options) {
            currentInputHandler = this.settingsMenuViewController;
        }
        // On a disabled Equipments tab the grid is bypassed, so only the tab-level actions below
        // respond.
        if (tabType != InventoryTabType.Equipments || eqInventoryIsActive) {
            if (currentInputHandler != null
            && currentInputHandler.HandleInput(playerID, action))
            {
                return;
            }
        }

        switch (action)
        {
            // Example: on the Spells tab in single-player, a Swap that the grid does not consume
            // swaps the active character. In two-player mode Swap does nothing here.
            case UIInputActions.Swap:
                if (Contexts.sharedInstance.gameState.IsTwoPlayerMode() == false &&
                (this.tabType == InventoryTabType.Equipments || this.tabType == InventoryTabType.Spells))
                {
                    this.ToggleActiveCharacterViewController();
                }
                break;

            case UIInputActions.TopLeft:
                this.tabsViewController.SelectPreviousTab();
                break;

            case UIInputActions.TopRight:
                this.tabsViewController.SelectNextTab();
                break;

            // Cancel and Exit both clear the settings menu's willHandleInput and then ask the GUI
            // base to toggle the inventory, passing Map.
            case UIInputActions.Cancel:
                this.settingsMenuViewController.willHandleInput = false;
                Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
                break;

            case UIInputActions.Exit:
                this.settingsMenuViewController.willHandleInput = false;
                Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
                break;

            // Sort has no tab-level action; only a handler that consumed it would react.
            case UIInputActions.Sort:
                break;
        }
    }

    /// <summary>
    /// When the game mode changes while the menu is open, both panels are disabled first and then
    /// re-enabled by the same rules Show and UpdateView use. The active index is left as it is.
    /// </summary>
    void IGameModeListener.OnGameMode(GameStateEntity entity, GameMode value)
    {
        this.leftCharacterViewController.Disable();
        this.rightCharacterViewController.Disable();

        
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            this.leftCharacterViewController.Enable(false);
            this.rightCharacterViewController.Enable(false);
        }
        else if (this.tabType == InventoryTabType.Equipments && !eqInventoryIsActive) {
            // On a disabled Equipments tab both panels stay enabled, matching UpdateView.
            for (int i = 0, iMax = characterViewControllers.Length; i < iMax; i++)
            {
                characterViewControllers[i].Enable(false);
            }
        }
        else
        {            
            characterViewControllers[activeCharacterViewControllerIndex].Enable(false);
        }
        
        this.leftCharacterViewController.UpdateView();
        this.rightCharacterViewController.UpdateView();

        this.buttonHints_UpdateView();
    }

    /// <summary>
    /// Flies the equipped item's icon from player 0's selected grid cell to the left panel's end
    /// point.
    /// </summary>
    void OnLeftPanelItemEquipped(Equipment item)
    {
        var startPosition = gridViewController.GetPlayerSelectedCellPosition(0);
        leftEquipAnimationImage.sprite = item.itemData.icon;
        AnimateEquipImageToPosition(leftEquipAnimationImage, startPosition, leftEquipmentEndPosition.position);
    }

    /// <summary>
    /// In TwoPlayer mode the right panel belongs to player 1's cursor. Otherwise the single
    /// player's cursor (player 0) is the start point.
    /// </summary>
    void OnRightPanelItemEquipped(Equipment item)
    {
        Vector3 startPosition;
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer) {
            startPosition = gridViewController.GetPlayerSelectedCellPosition(1);
        } else {
            startPosition = gridViewController.GetPlayerSelectedCellPosition(0);
        }

        rightEquipAnimationImage.sprite = item.itemData.icon;
        AnimateEquipImageToPosition(rightEquipAnimationImage, startPosition, rightEquipmentEndPosition.position);
    }

    /// <summary>
    /// Like OnRightPanelItemEquipped, with the spell slot as the target. Outside TwoPlayer mode it
    /// also switches to the right panel if it is not active, and that switch happens before the
    /// animation starts.
    /// </summary>
    void OnRightPanelSpellEquipped(SpellAttained spell)
    {
        Vector3 startPosition;
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer) {
            startPosition = gridViewController.GetPlayerSelectedCellPosition(1);
        } else {
            startPosition = gridViewController.GetPlayerSelectedCellPosition(0);
            
            if (!this.rightCharacterViewController.isActive)
            {
                this.ToggleActiveCharacterViewController();
            }
        }

        rightEquipAnimationImage.sprite = spell.data.icon;

        // Read after any panel switch above, from the right panel's equipped-spell slot.
        Vector3 targetPosition = this.rightCharacterViewController.equippedSpellSlotPosition;
        AnimateEquipImageToPosition(rightEquipAnimationImage, startPosition, targetPosition);
    }

    /// <summary>
    /// Clicking the inactive panel makes it active. Clicking the active panel does nothing.
    /// </summary>
    void OnLeftCharacterViewClick()
    {
        if (!this.leftCharacterViewController.isActive)
        {
            this.ToggleActiveCharacterViewController();
        }
    }

    void OnRightCharacterViewClick()
    {
        if (!this.rightCharacterViewController.isActive)
        {
            this.ToggleActiveCharacterViewController();
        }
    }

    /// <summary>
    /// Left-panel version of spell equipping. It always reads player 0's cursor, since the left
    /// panel has no second-player case here.
    /// </summary>
    void OnLeftPanelSpellEquipped(SpellAttained spell)
    {
        var startPosition = gridViewController.GetPlayerSelectedCellPosition(0);
        leftEquipAnimationImage.sprite = spell.data.icon;

        Vector3 targetPosition = this.leftCharacterViewController.equippedSpellSlotPosition;
        AnimateEquipImageToPosition(leftEquipAnimationImage, startPosition, targetPosition);

        // The same auto-switch for the left panel, limited to GameMode.SinglePlayer. It runs after the
        // animation has started, so switching does not change the start position already read.
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            if (!this.leftCharacterViewController.isActive)
            {
                this.ToggleActiveCharacterViewController();
            }
        }
    }

    /// <summary>
    /// Restarts the fly-in effect on one of the two shared images. Killing the running tweens first
    /// lets a quick second equip restart from the new cell instead of fighting the old tween. The
    /// image moves and fades on unscaled time, and the fade waits for the configured delay.
    /// </summary>
    void AnimateEquipImageToPosition(Image image, Vector3 startPostion, Vector3 targetPosition)
    {
        image.DOKill();
        image.transform.DOKill();

        image.SetNativeSize();
        image.transform.position = startPostion;
        image.SetAlpha(1f);

        image.transform.DOMove(targetPosition, SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.movementDuration)
            .SetUpdate(true)
            .SetEase(SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.movementEasing);

        image.DOFade(0f, SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.fadeDuration)
            .SetUpdate(true)
            .SetEase(SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.fadeEasing)
            .SetDelay(SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.fadeDelay);
    }

    /// <summary>
    /// Redraws every button hint, passing -1 as the argument.
    /// </summary>
    void buttonHints_UpdateView()
    {
        foreach (var buttonHint in this.buttonHints)
        {
            buttonHint.UpdateView(-1);
        }
    }

    /// <summary>
    /// Called once from Initialize and then on every input system type change, for example when
    /// switching between keyboard and gamepad.
    /// </summary>
    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        this.buttonHints_UpdateView();
    }

    /// <summary>
    /// An arrow shows only while the camera can still pan that way. Example: when topReached is
    /// true, the top arrow is hidden and the other three keep their states.
    /// </summary>
    void OnCameraBoundaryUpdated(bool topReached, bool bottomReached, bool leftReached, bool rightReached)
    {
        this.inventoryMinimapArrows.UpdateVisibleArrows(
            !topReached, !bottomReached, !leftReached, !rightReached);
    }

    /// <summary>
    /// Instant layout used by Show. Every layout call gets a duration of 0. The later checks read
    /// this.tabType rather than the parameter, which matches because Show assigns both beforehand.
    /// Panel enabling is left to Show.
    /// </summary>
    private void ShowForTabType(InventoryTabType tabType)
    {
        switch (tabType)
        {
            case InventoryTabType.Map:
                this.pagerViewController.SetValues(0, -1);
                this.pagerViewController.UpdateView();

                this.PlayAnimationForMapTab(0);
                break;

            case InventoryTabType.Equipments:

                this.PlayAnimationForEquipmentsTab(0);
                break;

            case InventoryTabType.Spells:
                this.PlayAnimationForSpellsTab(0);
                break;

            case InventoryTabType.RoyalArts:
                this.pagerViewController.SetValues(0, -1);
                this.pagerViewController.UpdateView();

                this.PlayAnimationForRoyalArtsTab(0);
                break;

            case InventoryTabType.Options:
                this.pagerViewController.SetValues(0, -1);
                this.pagerViewController.UpdateView();

                this.PlayAnimationForSettingsTab(0);
                break;
        }
        this.PlayAnimationForTabType(0);

        if (this.tabType == InventoryTabType.Map &&
            ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld)
        {
            Contexts.sharedInstance.framework.cameraService.value.EnablePan();
            // Alpha is assigned directly, so no fade runs while the menu opens.
            this.blackBackgroundCanvasGroup.alpha = 0f;
            this.inventoryMinimapArrows.Show(0);

            if (this.metaIcons != null) {
                this.metaIcons.EnableMinimapMode();
            }
        }
        else
        {
            Contexts.sharedInstance.framework.cameraService.value.DisablePan();
            this.blackBackgroundCanvasGroup.alpha = 1f;
            this.inventoryMinimapArrows.Hide(0);
        }

        if (this.tabType == InventoryTabType.Map) {
            this.metaProgressionCounters.Show(0);
            this.mewGameModListing.Show(0);
        } else {
            this.metaProgressionCounters.Hide(0);
            this.mewGameModListing.Hide(0);
        }
    }

    /// <summary>
    /// Only the left mouse button closes the menu. Other buttons are ignored.
    /// </summary>
    private void closeButton_ToggleInventory(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
        }
    }

    /// <summary>
    /// Creates a CenterUIInventoryCamera input action for player 0 on left click, instead of moving
    /// the camera here.
    /// </summary>
    private void centerButton_CenterOnCharacters(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Contexts.sharedInstance.input.CreateInputAction(0, MGInputAction.CenterUIInventoryCamera);
        }
    }
}
