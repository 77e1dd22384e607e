/*
 * Coordinates the two title menus, a game-mode menu and a game menu. activeMenu holds the one that
 * gets UI input first. Initialize wires both menus, with the game-mode menu calling back into
 * ShowGameMenu, hides the back and key-art buttons, and subscribes to input-system and binding
 * changes; TearDown reverses these. Activate and Deactivate register this object as a UI input
 * listener. Input the active menu declines is handled here: Cancel backs out of the game menu, and
 * Swap changes the key art.
 */
using UnityEngine;
using System;
using DG.Tweening;
using Entitas;

public class TitleSceneMenuViewController : MonoBehaviour, IUIInputListener, IAnyInputSystemTypeListener
{

    [SerializeField]
    TitleSceneGameModeMenu gameModeMenu;

    [SerializeField]
    TitleSceneGameMenu gameMenu;

    [SerializeField]
    CanvasGroup backButtonCanvasGroup;

    [SerializeField]
    RectTransform backButtonRectTransform;

    [SerializeField]
    BackButton backButton;

    [SerializeField]
    TitleScene titleScene;

    [SerializeField]
    CanvasGroup changeKeyArtButtonCanvasGroup;

    [SerializeField]
    BackButton changeKeyArtButton;

    IInputHandler activeMenu;
    InputContext inputContext;

    public void Initialize( Action<bool> startGame, TitleScene titleSceneRef ){

        activeMenu = gameModeMenu;
        
        gameModeMenu.Initialize( ShowGameMenu );
        gameMenu.Initialize( startGame, titleSceneRef );

        backButtonCanvasGroup.alpha = 0f;
        backButtonRectTransform.anchoredPosition = new Vector2 (100f, 40f);

        changeKeyArtButtonCanvasGroup.alpha = 0f;

        inputContext = Contexts.sharedInstance.input;
        // This is called once directly, so the view matches the current input system before any
        // change event arrives.
        OnAnyInputSystemType( inputContext.inputSystemTypeEntity, inputContext.inputSystemType.value );
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);

        ButtonBindingsViewController.OnAnyButtonBindingsChanged.AddListener(OnAnyButtonBindingsChanged);
	}

	public void TearDown(){
		gameModeMenu.TearDown();
		gameMenu.TearDown();
        inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);

        ButtonBindingsViewController.OnAnyButtonBindingsChanged.RemoveListener(OnAnyButtonBindingsChanged);
    }

    public void Show(){
        gameModeMenu.Show();
    }

	public void Activate() {
		Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener( this );
		backButton.OnMenuItemSubmit.AddListener(backButton_Submit);

        changeKeyArtButton.OnMenuItemSubmit.AddListener(changeKeyArtButton_Submit);

        if (activeMenu.Equals(gameModeMenu))
        {
            gameModeMenu.Activate();
        }

        if (activeMenu.Equals(gameMenu))
        {
            gameModeMenu.Activate();
        }

        // The key-art button is shown here only when allowed. Hiding it happens only through
        // UpdateChangeKeyArtButton.
        if( titleScene.CanChangeKeyArt() ){
			ShowChangeKeyArtButton( );
		}
    }

    public void Deactivate() {
		Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener( this );
		backButton.OnMenuItemSubmit.RemoveListener(backButton_Submit);

        changeKeyArtButton.OnMenuItemSubmit.RemoveListener(changeKeyArtButton_Submit);

        if (activeMenu.Equals(gameModeMenu))
        {
            gameModeMenu.Deactivate();
        }

        if (activeMenu.Equals(gameMenu))
        {
            gameModeMenu.Deactivate();
        }
    }

    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
	{
		// Buttons are refreshed on every UI input, before the active menu gets the action.
		backButton.UpdateView();
        changeKeyArtButton.UpdateView();

        // The active menu gets first refusal; only actions it declines reach Cancel or Swap.
        if ( activeMenu.HandleInput( playerID, action ) ){
			return;
		}
        
        switch( action ){
		case UIInputActions.Cancel:
			Cancel();
			break;
        case UIInputActions.Swap:
            ChangeKeyArt();
            break;
        }
	}

    void Cancel(){
		// Cancel does nothing while the game-mode menu is active.
		if( activeMenu.Equals( gameMenu ) ){
			ShowGameModeMenu();
			Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX );
		}
	}

    void ShowGameMenu()
    {
        // The game menu is shown and the mode menu hidden, then activeMenu is swapped so the next
        // input goes to the game menu, and the back button slides in.
        gameMenu.Show();
        gameModeMenu.Hide();
        activeMenu = gameMenu;
        ShowBackButton();
        UpdateView();
    }

    void ShowGameModeMenu()
    {
        gameMenu.Hide();
        gameModeMenu.Show();
        activeMenu = gameModeMenu;
        HideBackButton();
        UpdateView();
    }

    void ShowBackButton()
    {

        backButton.enabled = true;
        backButtonCanvasGroup.DOKill();
        backButtonCanvasGroup.DOFade(1f, 0.15f).SetUpdate(true);
        backButtonRectTransform.DOKill();
        // The back button slides from x = 100 to 0 over 0.2 seconds while fading over 0.15
        // seconds, both on unscaled time.
        backButtonRectTransform.DOAnchorPosX(0f, 0.2f).SetUpdate(true);
        backButton.UpdateView();
    }

    void HideBackButton()
    {

        backButton.enabled = false;
        backButtonCanvasGroup.DOKill();
        backButtonCanvasGroup.DOFade(0f, 0.15f).SetUpdate(true);
        backButtonRectTransform.DOKill();
        backButtonRectTransform.DOAnchorPosX(100f, 0.2f).SetUpdate(true); ;
        backButton.UpdateView();
    }

    void backButton_Submit(){
        Cancel();
    }

    void UpdateView(){
		gameModeMenu.UpdateView();
		gameMenu.UpdateView();
		backButton.UpdateView();
        changeKeyArtButton.UpdateView();
    }

    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value) {
        UpdateView();
    }

    void changeKeyArtButton_Submit() {
        ChangeKeyArt();
    }

    void ChangeKeyArt() {
        // This guard makes both the Swap action and a button submit silent no-ops when the key art
        // cannot change.
        if (!titleScene.CanChangeKeyArt()) {
            return;
        }
        titleScene.ChangePreferredKeyArt();
        Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX );
    }

    void ShowChangeKeyArtButton()
    {

        changeKeyArtButton.enabled = true;
        changeKeyArtButtonCanvasGroup.DOKill();
        changeKeyArtButtonCanvasGroup.DOFade(1f, 0.15f).SetUpdate(true);
        changeKeyArtButton.UpdateView();
    }

    void HideChangeKeyArtButton()
    {

        changeKeyArtButton.enabled = false;
        changeKeyArtButtonCanvasGroup.DOKill();
        changeKeyArtButtonCanvasGroup.DOFade(0f, 0.15f).SetUpdate(true);
        changeKeyArtButton.UpdateView();
    }

    void OnAnyButtonBindingsChanged() {
        UpdateView();
    }

    /// <summary>
    /// Callers use this to re-check the key-art button's visibility after its availability changes,
    /// since Activate alone can only show it.
    /// </summary>
    public void UpdateChangeKeyArtButton() {
        if (titleScene.CanChangeKeyArt()) {
            ShowChangeKeyArtButton();
        }
        else {
            HideChangeKeyArtButton();
        }
    }
}
