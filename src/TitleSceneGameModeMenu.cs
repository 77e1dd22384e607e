/*
 * Drives the title screen's first menu, a vertical list of solo, co-op and quit items. Initialize
 * builds the item list and wires the pointer, submit and controller-count listeners, which
 * TearDown removes again. Show and Hide slide and fade the panel and toggle item activation.
 * HandleInput moves a shared selectionIndex, which UpdateView clamps and pushes to every item.
 * Submitting solo, or co-op once a second player is confirmed, sets the game mode and invokes the
 * showGameMenu callback passed to Initialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class TitleSceneGameModeMenu : MonoBehaviour, IInputHandler {

	[Header( "[ Game Mode Menu ]" )]
	[SerializeField]
	CanvasGroup canvasGroup;

	[SerializeField]
	TitleSceneMenuItemView soloMenuItem;

	[SerializeField]
	TitleSceneMenuItemView coopMenuItem;

	[SerializeField]
	TitleSceneMenuItemView quitMenuItem;

	List<TitleSceneMenuItemView> menuItems;
	int selectionIndex;
	Action showGameMenu;
	RectTransform rectTransform;
	InputContext inputContext;
	
	/// <summary>
	/// Starts hidden, non-interactive and offset to x = 80, the same x that Hide animates back to.
	/// </summary>
	void Awake(){
		inputContext = Contexts.sharedInstance.input;
		rectTransform = transform as RectTransform;
		canvasGroup.alpha = 0f;
		canvasGroup.blocksRaycasts = canvasGroup.interactable = false;
		rectTransform.anchoredPosition = new Vector2 (80f, 20f);
	}

	public void Initialize( Action showGameMenu ){

		this.showGameMenu = showGameMenu;

		menuItems = new List<TitleSceneMenuItemView>{
			soloMenuItem,
			coopMenuItem,
			quitMenuItem
		};

		foreach( var item in menuItems ){
			// Hovering an item makes it the current selection, so pointer and keyboard/controller
			// input share one highlight and one index.
			item.OnPointerEnterRelay.AddListener( _ => { 
				selectionIndex = menuItems.IndexOf( item );
				UpdateView();
				Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
			});
		}

		UpdateView();

		soloMenuItem.OnMenuItemSubmit.AddListener(soloMenuItem_OnMenuItemSubmit);
		coopMenuItem.OnMenuItemSubmit.AddListener(coopMenuItem_OnMenuItemSubmit);
		quitMenuItem.OnMenuItemSubmit.AddListener(quitMenuItem_OnMenuItemSubmit);

		// Keeps the co-op item's enabled look in step with the number of connected controllers.
		ControllerManager.Instance.OnControllerCountChanged.AddListener(UpdateGameMenuView);

		var platform = Contexts.sharedInstance.config.platform.value;
		// On these platforms, and on Windows exhibition builds, the quit item is hidden and
		// dropped from the list, so selection wraps over two items instead of three.
		if(platform == Platform.PS4 || platform == Platform.Switch || platform == Platform.XboxOne || platform == Platform.iOS || platform == Platform.tvOS ||
		   (platform == Platform.Windows && Contexts.sharedInstance.config.gameConfig.value.isExhibitionBuild))
		{
			quitMenuItem.gameObject.SetActive(false);
			menuItems.Remove(quitMenuItem);
		}
	}

	public void TearDown(){
		soloMenuItem.OnMenuItemSubmit.RemoveListener(soloMenuItem_OnMenuItemSubmit);
		coopMenuItem.OnMenuItemSubmit.RemoveListener(coopMenuItem_OnMenuItemSubmit);
		quitMenuItem.OnMenuItemSubmit.RemoveListener(quitMenuItem_OnMenuItemSubmit);

		foreach(var item in menuItems)
			item.OnPointerEnterRelay.RemoveAll();

		ControllerManager.Instance.OnControllerCountChanged.RemoveListener(UpdateGameMenuView);
	}

	public void Activate(){
		//activate the game mode buttons
		switch(Contexts.sharedInstance.config.platform.value)
		{
		case Platform.iOS:
		case Platform.tvOS:
		case Platform.Windows:
		case Platform.MacOS:
			ControllerManager.Instance.StartAssignment();
			ControllerManager.Instance.EndAssignment();
			break;
		}
		foreach(var item in menuItems)
			item.Activate();
	}

	public void Deactivate(){
		//deactivate the game mode buttons
		foreach(var item in menuItems)
			item.Deactivate();
	}

	public bool HandleInput( int playerId, UIInputActions action ){

		// With keyboard/mouse input selectionIndex is -1, so no item is consulted in that case.
		if( selectionIndex >= 0 && menuItems[ selectionIndex ].HandleInput( playerId, action ) ){
			return true;
		}

		switch( action ){
		case UIInputActions.Up:
			// Up wraps from the top: with three items, index 0 becomes 2. Under touch input the -1
			// index becomes -2 here, and UpdateView sets it back to -1.
			selectionIndex = ( selectionIndex == 0 ) ? ( menuItems.Count - 1 ) : ( selectionIndex - 1 );
			UpdateView();
			Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
			return true;
		case UIInputActions.Down:
			// Down wraps from the bottom: with three items, (2 + 1) % 3 gives 0.
			selectionIndex = ( selectionIndex + 1 ) % menuItems.Count;
			UpdateView();
			Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
			return true;
		}
		// Other actions, such as Cancel, are returned unhandled so the caller can act on them.
		return false;
	}

	public void Show() {
		// Every Show starts from the top item.
		selectionIndex = 0;
		UpdateView();
		Activate();

		canvasGroup.blocksRaycasts = canvasGroup.interactable = true;

		canvasGroup.DOKill();
		// SetUpdate(true) runs the tween on unscaled time, so it still plays while Time.timeScale
		// is 0.
		canvasGroup.DOFade(1f, 0.25f).SetUpdate(true);
		rectTransform.DOKill();
		rectTransform.DOAnchorPosX( -40f, 0.25f ).SetUpdate(true);
	}

	public void Hide() {
		Deactivate();

		canvasGroup.blocksRaycasts = canvasGroup.interactable = false;

		canvasGroup.DOKill();
		// Hiding uses shorter 0.15 second tweens and slides back to x = 80.
		canvasGroup.DOFade(0f, 0.15f).SetUpdate(true);
		rectTransform.DOKill();
		rectTransform.DOAnchorPosX( 80f, 0.15f ).SetUpdate(true);
	}

	public void UpdateView(){
		// Touch input clears the selection with -1. Otherwise the clamp keeps the index in range
		// after the list shrinks, e.g. 2 becomes 1 when only two items remain.
		selectionIndex = inputContext.inputSystemType.value == InputSystemType.Touch ? -1: Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1);

		for(int i=0; i < menuItems.Count; i++){
			menuItems[i].SetSelected(selectionIndex == i);
			menuItems[i].UpdateView();
		}

		// The co-op item's enabled state is re-applied on every refresh.
		UpdateGameMenuView(ControllerManager.Instance.GetControllerCount());
	}

	void soloMenuItem_OnMenuItemSubmit(){
		Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
		ShowGameMenu ();
	}

    /// <summary>
    /// Callback from the Switch controller applet. Only a count of exactly 2 marks player 1 as
    /// playing, switches to two-player mode and opens the game menu; any other count leaves the
    /// mode unchanged and stays on this menu.
    /// </summary>
    private void CheckTwoControllers(int playerCount) {
        Debug.Log($"[GA][TitleSceneGameModeMenu][SetPlayerMode] : playerCount={playerCount}");
        if (playerCount == 2) {
            Rewired.ReInput.players.GetPlayer(1).isPlaying = true;
            Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.TwoPlayer);
            ShowGameMenu();
        }
	}

	void coopMenuItem_OnMenuItemSubmit(){
        // Three paths: Switch goes through the system applet, other platforms with more than one
        // controller run the assignment interface, and the rest get a warning.
        if(Platform.Switch == Contexts.sharedInstance.config.platform.value) {
            ControllerSupportApplet.Instance.ShowApplet(
                ControllerSupportApplet.ControllerSupportType.TWO_PLAYERS,
                new ControllerSupportApplet.ControllerSupportCallback(CheckTwoControllers)
            );
        }
        else if(IsCoopEnabled()) {
		    // Input is pushed to InputState.None while the interface is open. Each path pops it in
		    // its completion callback, so push and pop stay paired.
		    Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);

		    ControllerManager.Instance.ShowControllerAssignmentInterface( success => {

			    var player1 = Rewired.ReInput.players.GetPlayer(1); 

			    if(success){
				    player1.isPlaying = true;
				    Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.TwoPlayer);
				    ShowGameMenu();
			    }
			    else{
				    // On a failed assignment the second player is marked not playing, the mode
				    // falls back to single player, and the menu stays open.
				    player1.isPlaying = false;
				    Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
			    }
			
			    UpdateView();
			    Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
		    });
        }
        else {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
            ControllerManager.Instance.ShowControllerWarning( LocalizationHelper.GetControllerWarning( ), () => {
			    Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
		    });
        }
	}

	void ShowGameMenu ()
	{
		showGameMenu.Invoke();
		Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX );
	}
	
    void UpdateGameMenuView(int count)
    {
        // On Switch the co-op item is enabled whatever the controller count.
        if (Platform.Switch== Contexts.sharedInstance.config.platform.value)
        {
            coopMenuItem.SetState(ButtonState.Enabled);
        }
        else
        {
            // For example, a count of 1 gives Disabled and 2 gives Enabled. Disabled only changes
            // colours; a submit still reaches coopMenuItem_OnMenuItemSubmit, which then shows the
            // warning.
            coopMenuItem.SetState((count > 1) ? ButtonState.Enabled : ButtonState.Disabled);
            coopMenuItem.UpdateView();
        }
    }

    bool IsCoopEnabled( ){
		// This uses the same more-than-one threshold as UpdateGameMenuView.
		return ControllerManager.Instance.GetControllerCount( ) > 1;
	}

	void quitMenuItem_OnMenuItemSubmit(){
		Application.Quit();
	}
}
