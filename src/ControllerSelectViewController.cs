/*
 * Runs a controller-assignment screen built on Rewired. Show fades the canvas in, gives every
 * joystick to the system player and marks every widget as None. After that, each SubmitUI press on
 * the system player assigns the device that made it to the lowest-numbered slot still at None. The
 * widget list is also the slot table: a widget's index is the Rewired player id it stands for, and
 * a controllerType of None means the slot is free. The joystick ids in assignedJoysticks are kept
 * out of the system player when a controller-connected event arrives.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class ControllerSelectViewController : MonoBehaviour
{
    //========================================================================//
    // [VARIABLES] : Public
    //========================================================================//
    public int maxPlayers = 2;

    //========================================================================//
    // [VARIABLES] : Serialized
    //========================================================================//
    [SerializeField]
    private Canvas canvas;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Button closeButton;

    //========================================================================//
    // [HIERARCHY COMPONENTS]
    //========================================================================//
    [SerializeField]
    private List<ControllerSelectWidget> controllerSelectWidgets;

    //========================================================================//
    // [VARIABLES] : Private
    //========================================================================//
    private List<int> assignedJoysticks;

    //========================================================================//
    // [INITIALIZATION]
    //========================================================================//
    public void Initialize(int maxPlayers)
    {
        // On Switch, Xbox One and PS4 the close button is hidden and no click listener is added.
        if(
            Contexts.sharedInstance.config.platform.value == Platform.Switch || 
            Contexts.sharedInstance.config.platform.value == Platform.XboxOne || 
            Contexts.sharedInstance.config.platform.value == Platform.PS4)
        {
            closeButton.gameObject.SetActive(false);
            return;
        }

        // Clicks are routed to closeButton_OnPointerClick, which closes the screen only for the
        // left button.
        closeButton.OnPointerClickAsRelay().AddListener(closeButton_OnPointerClick);
    }

    public void TearDown()
    {
        // This repeats the platform check in Initialize, so a listener is removed only on
        // platforms where one was added.
        if(
            Contexts.sharedInstance.config.platform.value == Platform.Switch || 
            Contexts.sharedInstance.config.platform.value == Platform.XboxOne || 
            Contexts.sharedInstance.config.platform.value == Platform.PS4)
        {
            closeButton.gameObject.SetActive(false);
            return;
        }
        
        closeButton.OnPointerClickAsRelay().RemoveListener(closeButton_OnPointerClick);
    }

    //========================================================================//
    // [METHODS] : State
    //========================================================================//
    public void Show()
    {
        // The canvas is enabled before the fade so that the fade can be seen; Hide disables it
        // again only once its fade-out has finished.
        canvas.enabled = true;

        // Always Load the System Player to allow system player controls
        canvasGroup.DOFade(1.0f, 0.25f).SetUpdate(true).OnComplete(() => { });
        // Passing true removes each joystick from any game player that got it earlier, so every
        // pad can drive SubmitUI again.
        AssignAllJoysticksToSystemPlayer(true);

        // Setting every widget to None frees all slots, so the next assignment starts again at
        // player 0.
        foreach(var existingWidget in controllerSelectWidgets)
        {
            existingWidget.SetControllerType(ControllerSelectControllerType.None);
            existingWidget.UpdateView();
        }
    }

    public void Hide()
    {
        // SetUpdate(true) makes the tween run on unscaled time, so the fade still finishes when
        // Time.timeScale is 0.
        canvasGroup.DOFade(0.0f, 0.25f).SetUpdate(true).OnComplete(() =>
        {
            canvas.enabled = false;
        });
    }

    //========================================================================//
    // [UNITY FUNCTIONS]
    //========================================================================//
    private void Update()
    {
        // Observe System Controls.
        Player systemPlayer = ReInput.players.GetSystemPlayer();
        // GetButtonDown is true only on the frame of the press, so one press assigns at most one
        // slot. Hiding only disables the canvas, so this polling goes on for as long as the
        // component is enabled.
        if(systemPlayer.GetButtonDown((int)ActionId.SubmitUI))
        {
            AssignNextPlayer();
        }
    }

    //========================================================================//
    // [CALLBACKS]
    //========================================================================//
    private void closeButton_OnPointerClick(UnityEngine.EventSystems.PointerEventData pointerEventData)
    {
        if (pointerEventData.button != UnityEngine.EventSystems.PointerEventData.InputButton.Left)
        {
            return;
        }

        Close();
    }

    //========================================================================//
    // [METHODS] : Content Methods
    //========================================================================//
    private void Close()
    {
        Hide();
    }
    
    private void UpdateView()
    {
        foreach(var existingWidget in controllerSelectWidgets)
        {
            existingWidget.UpdateView();
        }
    }

    private void Awake()
    {
        // The list is created in Awake so that it exists before the first connect event or
        // assignment uses it.
        assignedJoysticks = new List<int>();

        // Register Controller Notifications
        ReInput.ControllerConnectedEvent += OnControllerConnected;
    }

    private void Start()
    {
        // Joysticks present at startup go to the system player, so Update can read SubmitUI from
        // them even before Show is called.
        AssignAllJoysticksToSystemPlayer(true);
    }

    //========================================================================//
    // [METHODS] : Gamepad Callbacks
    //========================================================================//
    private void OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        Debug.Log("ControllerSelect::OnControllerConnected");
        // Connections of keyboards, mice and other non-joystick devices are ignored.
        if(args.controllerType != ControllerType.Joystick)
        {
            return;
        }

        // A joystick that was already given to a game player on this screen is not taken back by
        // the system player when it reconnects.
        if(assignedJoysticks.Contains(args.controllerId))
        {
            return;
        }
        
        // Load the System Player with joystick, too
        Player player = ReInput.players.GetSystemPlayer();
        // The final true removes the controller from any other player that has it.
        player.controllers.AddController(args.controllerType, args.controllerId, true);
        player.controllers.maps.LoadMap(ControllerType.Joystick, args.controllerId, 2, 0); // add a joystick Map for the new Joystick, load it into the system player
        // This enables the category-2 maps, which includes the map just loaded, so the new
        // joystick's input is read.
        player.controllers.maps.SetMapsEnabled(true, 2);
    }

    private void AssignAllJoysticksToSystemPlayer(bool removeFromOtherPlayers)
    {
        Debug.Log("ControllerSelect::AssignAllJoysticksToSystemPlayer");
        Player player = ReInput.players.GetSystemPlayer();
        // The loop covers every joystick Rewired currently knows about, and each one gets the same
        // map loaded into the system player.
        foreach(Joystick joystick in ReInput.controllers.Joysticks)
        {
            player.controllers.AddController(joystick, removeFromOtherPlayers);
            
            player.controllers.maps.LoadMap(ControllerType.Joystick, joystick.id, 2, 0); // add a joystick Map for the Joystick, load it into the system player
        }
        // A single call after the loop enables the category-2 maps of every joystick added above.
        player.controllers.maps.SetMapsEnabled(true, 2);
    }
    
    //========================================================================//
    // [METHODS] : Assigment Methods
    //========================================================================//
    private void AssignNextPlayer()
    {
        Debug.Log("ControllerSelect::AssignNextPlayer");
        // Examples: with widgets [KeyboardAndMouse, None] the result is 1; with every widget
        // filled it equals Count, and this guard returns without doing anything.
        var nextGamePlayerId = GetNextGamePlayerId();
        if(nextGamePlayerId >= controllerSelectWidgets.Count)
        {
            return;
        }
        // This relies on Rewired player ids matching widget indices, since the widget is later
        // looked up by player.id.
        Player player = ReInput.players.GetPlayer(nextGamePlayerId);
        
        // Check the source of the "Submit" action for the System Player
        Player systemPlayer = ReInput.players.GetSystemPlayer();
        // The first keyboard, mouse or joystick source found for the current SubmitUI wins, and
        // the break makes sure one press assigns one device. If no source matches, nothing is
        // assigned.
        foreach(InputActionSourceData sourceData in systemPlayer.GetCurrentInputSources((int) ActionId.SubmitUI))
        {
            if(sourceData.controllerType == ControllerType.Keyboard ||
               sourceData.controllerType == ControllerType.Mouse)
            {
                AssignKeyboardAndMouseToPlayer(player);
                break;
            }

            if(sourceData.controllerType == ControllerType.Joystick)
            {
                AssignJoystickToPlayer(player, sourceData.controller as Joystick);
                break;
            }
        }
        
        // This runs even when no device was assigned in the loop above.
        player.controllers.maps.SetMapsEnabled(true, 2); // make sure its enabled
    }
    
    private void AssignKeyboardAndMouseToPlayer(Player player)
    {
        Debug.Log("ControllerSelect::AssignKeyboardAndMouseToPlayer");
        // Only one slot may hold keyboard and mouse; if another slot already has them the request
        // does nothing, and the target slot stays None.
        foreach(var existingWidget in controllerSelectWidgets)
        {
            if(existingWidget.controllerType == ControllerSelectControllerType.KeyboardAndMouse)
            {
                return;
            }
        }
        player.controllers.hasKeyboard = true;
        player.controllers.hasMouse = true;
        // The trailing true loads the map already enabled, for both the keyboard and the mouse.
        player.controllers.maps.LoadMap(ControllerType.Keyboard, 0, 2, 0, true); 
        player.controllers.maps.LoadMap(ControllerType.Mouse, 0, 2, 0, true);
        // This stops Rewired's automatic assignment from handing joysticks to this player.
        player.controllers.excludeFromControllerAutoAssignment = true;
        
        Debug.Log("Assigned Keyboard/Mouse to Player " + player.name);
        
        ControllerSelectWidget controllerSelectWidget = controllerSelectWidgets[player.id];
        controllerSelectWidget.SetControllerType(ControllerSelectControllerType.KeyboardAndMouse);
        controllerSelectWidget.UpdateView();
    }
    
    private void AssignJoystickToPlayer(Player player, Joystick joystick)
    {
        Debug.Log("ControllerSelect::AssignJoystickToPlayer");
        
        // Removing the joystick from other players takes it away from the system player, so
        // further presses on it no longer trigger AssignNextPlayer and the same pad cannot claim a
        // second slot.
        player.controllers.AddController(joystick, removeFromOtherPlayers: true); 
        // The id is recorded so that a later connect event for this joystick does not put it back
        // on the system player.
        assignedJoysticks.Add(joystick.id);
        
        Debug.Log("Assigned " + joystick.name + " to Player " + player.name);
        
        ControllerSelectWidget controllerSelectWidget = controllerSelectWidgets[player.id];
        controllerSelectWidget.SetControllerType(ControllerSelectControllerType.Gamepad);
        controllerSelectWidget.UpdateView();
    }

    //========================================================================//
    // [METHODS] : Utility Functions
    //========================================================================//
    private int GetNextGamePlayerId()
    {
        int id;
        // This is a linear scan for the first free slot; it returns Count when none is free, and
        // callers check for that.
        for(id = 0; id < controllerSelectWidgets.Count; ++id)
        {
            if(controllerSelectWidgets[id].controllerType == ControllerSelectControllerType.None)
            {
                return id;
            }
        }

        return id;
    }
}
