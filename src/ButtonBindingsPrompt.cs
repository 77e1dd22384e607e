/*
 * Captures the next keyboard key or mouse button for one game action and writes it into player 0's
 * "World" maps. ShowAssignmentDialog registers the prompt for UI input and stores the callback,
 * list item and action. A coroutine then fetches the keyboard and mouse maps, waits a frame,
 * starts both input mappers and disables the "UI" maps. Conflicts go to OnConflictFound, which
 * rejects prohibited keys and restarts listening, cancels on Escape, or replaces. A finished
 * mapping goes to OnInputMapped, which deletes other bindings of that action and direction,
 * mirrors the binding into the matching UI action, then calls the callback once.
 */
using System.Collections;
using Rewired;
using Rewired.UI.ControlMapper;
using TMPro;
using UnityEngine;

public class ButtonBindingsPrompt : MonoBehaviour, IUIInputListener
{
    [SerializeField]
    private Canvas canvas;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Transform messageBoxTransform;
    [SerializeField]
    private TextMeshProUGUI messageBoxText;
    [SerializeField]
    private ButtonHint submitButtonHint;
    [SerializeField]
    private BackButton backButton;
    [SerializeField]
    private StaticAnimation arrowAnimation;

    /// <summary>
    /// Completion callback from ShowAssignmentDialog. Each path that invokes it also sets it to
    /// null, and ShowProhibitAction checks it to tell whether the prompt is still open.
    /// </summary>
    private System.Action warningCompleteCallback;
    /// <summary>
    /// Two mappers listen at once, one per device, each against its own map, and they share the
    /// same three event handlers.
    /// </summary>
    private InputMapper inputMapper_keyboard = new InputMapper();
    private InputMapper inputMapper_mouse = new InputMapper();
    private ButtonBindingsListItem _listItem;

    /// <summary>
    /// "World"/"Default" select the gameplay maps being rebound; "UI" maps are disabled while
    /// listening and receive the mirrored bindings.
    /// </summary>
    private const string category = "World";
    private const string layout = "Default";
    private const string uiCategory = "UI";
    /// <summary>
    /// Read on each access and always player 0.
    /// </summary>
    private Rewired.Player player { get { return ReInput.players.GetPlayer(0); } }
    private ButtonBindingsViewController.AssignAction assignAction;

    private void Awake()
    {
        // The prompt starts invisible: transparent, canvas off, message box scaled to zero. Awake
        // runs once, so the back-button listener is added once.
        this.canvasGroup.alpha = 0;
        this.canvas.enabled = false;
        this.messageBoxTransform.localScale = Vector3.zero;

        InitializeCloseButton();
    }

    private void OnEnable()
    {
        // If Rewired is not ready, neither options nor handlers are set; the removals in OnDisable
        // still run without error for handlers that were never added.
        if (!ReInput.isReady)
        {
            return;
        }

        // Configure the Input Mapper to optimize for this type of assignment.
        inputMapper_mouse.options.ignoreMouseXAxis = true;
        // Ignoring mouse movement and all axes leaves only mouse buttons to be captured.
        inputMapper_mouse.options.ignoreMouseYAxis = true;
        inputMapper_mouse.options.allowAxes = false;

        // Configure the Keyboard Input Mapper (KIM)
        inputMapper_keyboard.options.allowButtonsOnFullAxisAssignment = false;
        // A modifier such as Shift can be bound on its own, and with a zero hold time it maps as
        // soon as it is pressed.
        inputMapper_keyboard.options.allowKeyboardModifierKeyAsPrimary = true;
        inputMapper_keyboard.options.holdDurationToMapKeyboardModifierKeyAsPrimary = 0f;

        // Configure the Mouse Input Mapper (MIM)
        inputMapper_mouse.options.allowButtonsOnFullAxisAssignment = false;

        // Configure the KIM conflict checking
        inputMapper_keyboard.options.checkForConflicts = true;
        // Conflicts are checked against the system player and the player's own maps, so an already
        // used key reaches OnConflictFound.
        inputMapper_keyboard.options.checkForConflictsWithSystemPlayer = true;
        inputMapper_keyboard.options.checkForConflictsWithSelf = true;
        inputMapper_keyboard.options.defaultActionWhenConflictFound = InputMapper.ConflictResponse.Replace;

        // Configure the MIM conflict checking
        inputMapper_mouse.options.checkForConflicts = true;
        inputMapper_mouse.options.checkForConflictsWithSystemPlayer = true;
        inputMapper_mouse.options.checkForConflictsWithSelf = true;
        inputMapper_mouse.options.defaultActionWhenConflictFound = InputMapper.ConflictResponse.Replace;

        // Whichever device sends input first drives the same flow, and each handler stops both
        // mappers.
        inputMapper_keyboard.InputMappedEvent += OnInputMapped;
        inputMapper_keyboard.ConflictFoundEvent += OnConflictFound;
        inputMapper_keyboard.StoppedEvent += OnStopped;
        inputMapper_mouse.InputMappedEvent += OnInputMapped;
        inputMapper_mouse.ConflictFoundEvent += OnConflictFound;
        inputMapper_mouse.StoppedEvent += OnStopped;
    }

    private void OnDisable()
    {
        inputMapper_keyboard.InputMappedEvent -= OnInputMapped;
        inputMapper_keyboard.ConflictFoundEvent -= OnConflictFound;
        inputMapper_keyboard.StoppedEvent -= OnStopped;
        inputMapper_mouse.InputMappedEvent -= OnInputMapped;
        inputMapper_mouse.ConflictFoundEvent -= OnConflictFound;
        inputMapper_mouse.StoppedEvent -= OnStopped;
    }

    /// <summary>
    /// The callback runs once, after a successful mapping, after Escape, or when the back button
    /// closes the prompt.
    /// </summary>
    public void ShowAssignmentDialog(string message, ButtonBindingsViewController.AssignAction action, ButtonBindingsListItem listItem, System.Action onCompleteCallback)
    {
        // The callback, list item and action are stored before ShowMessage starts listening,
        // because the mapper handlers read them.
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        this.warningCompleteCallback = onCompleteCallback;
        this._listItem = listItem;
        this.assignAction = action;
        this.submitButtonHint.Hide();

        ShowMessage();
    }

    public void HideCancel()
    {
        // Same as Hide apart from the sound: this one runs on Escape, Hide on the other exits.
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
        arrowAnimation.EndAnimation();

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    public void Hide()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
        arrowAnimation.EndAnimation();

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.equipmentEquippedSFX);
    }

    private void ShowMessage()
    {
        // Listening starts through a coroutine, so the mappers begin on a later frame than the
        // call.
        StartCoroutine(StartRebind());
        backButton.UpdateView();
        backButton.gameObject.SetActive(true);

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
    }

    private IEnumerator StartRebind()
    {
        // Both maps are for controller id 0; the yield then delays the mappers' start by one
        // frame.
        ControllerMap keyboardMap = player.controllers.maps.GetMap(ControllerType.Keyboard, 0, category, layout);
        ControllerMap mouseMap = player.controllers.maps.GetMap(ControllerType.Mouse, 0, category, layout);
        yield return null;

        // UI maps are switched off after the mappers start, so menu navigation does not also react
        // to the pressed key; OnStopped and the back button switch them on again.
        StartInputMappers(keyboardMap, mouseMap);
        // Disable UI Bindings
        player.controllers.maps.SetMapsEnabled(false, uiCategory);
    }

    /// <summary>
    /// Both contexts target the same action id and range and differ only in the map they write to.
    /// </summary>
    private void StartInputMappers(ControllerMap keyboardMap, ControllerMap mouseMap)
    {
        // Let the keyboard and mouse input mappers start listening for input.
        inputMapper_keyboard.Start(new InputMapper.Context
        {
            actionId = assignAction.action.id,
            controllerMap = keyboardMap,
            actionRange = assignAction.actionRange
        });

        inputMapper_mouse.Start(new InputMapper.Context
        {
            actionId = assignAction.action.id,
            controllerMap = mouseMap,
            actionRange = assignAction.actionRange
        });
    }

    /// <summary>
    /// The prompt is registered as a UI input listener but does nothing with the input; it closes
    /// through the back button or the mapper events.
    /// </summary>
    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {

    }

    private void InitializeCloseButton()
    {
        backButton.OnMenuItemSubmit.AddListener(CloseFromBackButton);
    }

    private void CloseFromBackButton()
    {
        // The coroutine is stopped first, so a pending StartRebind cannot restart the mappers
        // after they are stopped here.
        StopAllCoroutines();
        inputMapper_keyboard.Stop();
        inputMapper_mouse.Stop();
        player.controllers.maps.SetMapsEnabled(true, uiCategory);
        // As after Escape, the list gets its input back through the callback.
        warningCompleteCallback?.Invoke();
        warningCompleteCallback = null;
        Hide();
    }

    // A Callback that is called when input is successfully recognized and mapped.
    void OnInputMapped(InputMapper.InputMappedEventData data)
    {
        // Cancel the KIM and MIM.
        inputMapper_keyboard.Stop();
        // Both mappers stop, whichever device produced the mapping, so one press makes one
        // binding.
        inputMapper_mouse.Stop();

        // This warning will show you exactly the action name, binding index, etc of the mappings the user made.
        ActionElementMap aem = data.actionElementMap;
        Debug.LogFormat("Remapped: {0} to {1}", aem.actionDescriptiveName, aem.elementIdentifierName);

        // The map holding the new binding: the World keyboard map or the World mouse map.
        ControllerMap controllerMap = data.actionElementMap.controllerMap;
        ControllerMap uiKeyboardMap = player.controllers.maps.GetFirstMapInCategory(player.controllers.Keyboard, uiCategory);
        ControllerMap keyboardMap = player.controllers.maps.GetFirstMapInCategory(player.controllers.Keyboard, category);
        ControllerMap worldMouseMap = player.controllers.maps.GetFirstMapInCategory(player.controllers.Mouse, category);
        ControllerMap uiMouseMap = player.controllers.maps.GetFirstMapInCategory(player.controllers.Mouse, uiCategory);

        // This deletes all other actions the key is set for in the world
        if (controllerMap == worldMouseMap)
        {
            // A mouse binding removes the action's other elements with the same pole from both
            // World maps. For example, Left Mouse Button on Interact's positive pole clears
            // Interact's other positive entries, but not those on prohibited keys.
            Debug.LogFormat("Delete all other elements of the {0} action in this {1} map", aem.actionDescriptiveName, controllerMap.controllerType);
            DeleteActions(controllerMap, aem, aem.actionId);
            Debug.LogFormat("Delete all other elements of the {0} action in the {1} map", aem.actionDescriptiveName, keyboardMap.controllerType);
            DeleteActions(keyboardMap, aem, aem.actionId);
        }

        if (controllerMap == keyboardMap)
        {
            // The same clean-up for a keyboard binding, over the keyboard map and the World mouse
            // map.
            Debug.LogFormat("Delete all other elements of the {0} action in this {1} map", aem.actionDescriptiveName, controllerMap.controllerType);
            DeleteActions(controllerMap, aem, aem.actionId);
            Debug.LogFormat("Delete all other elements of the {0} action in the {1} map", aem.actionDescriptiveName, worldMouseMap.controllerType);
            DeleteActions(worldMouseMap, aem, aem.actionId);
        }

        // This deletes the UI mappings of the world action for the chosen world map
        Debug.LogFormat("Delete all appropriate elements of the {0} action in the UI maps", aem.actionDescriptiveName);
        // Both UI maps lose entries of the matching UI action with the new binding's pole, making
        // room for the mirrored entry below.
        DeleteActions(uiKeyboardMap, aem, GetActionIdUI(aem.actionDescriptiveName));
        DeleteActions(uiMouseMap, aem, GetActionIdUI(aem.actionDescriptiveName));

        // Add an appropriate UI mapping for the new bindings
        int uiKeyboardID = GetActionIdUI(aem.actionDescriptiveName);
        // The > 0 check skips names without a UI counterpart (-1). A keyboard binding is copied to
        // the UI keyboard map with the same key and pole and no modifier; for example, A on "Move
        // Left" gives a UIHorizontal entry on A.
        if (uiKeyboardID > 0 && controllerMap == keyboardMap)
        {
            Debug.LogFormat("Add an appropriate element of the {0} action in the UI {1} map", aem.actionDescriptiveName, uiKeyboardMap.controllerType);
            ActionElementMap ui;
            ElementAssignment assignment = new ElementAssignment(aem.keyCode, ModifierKeyFlags.None, uiKeyboardID, aem.axisContribution);
            if (uiKeyboardMap.ReplaceOrCreateElementMap(assignment, out ui))
            {
                Debug.LogFormat("Added: {0} ({1}) to {2} map", ui.actionDescriptiveName, ui.elementIdentifierName, uiKeyboardMap.controllerType);
            }
        }

        int uiMouseID = GetActionIdUI(aem.actionDescriptiveName);
        // The mouse mirror identifies the button by element identifier id instead of key code.
        if (uiMouseID > 0 && controllerMap == worldMouseMap)
        {
            Debug.LogFormat("Add a appropriate element of the {0} action in the UI {1} map", aem.actionDescriptiveName, uiMouseMap.controllerType);
            ActionElementMap ui;
            ElementAssignment assignment = new ElementAssignment(aem.elementIdentifierId, uiMouseID, aem.axisContribution);
            if (uiMouseMap.ReplaceOrCreateElementMap(assignment, out ui))
            {
                Debug.LogFormat("Added: {0} ({1}) to {2} map", ui.actionDescriptiveName, ui.elementIdentifierName, uiMouseMap.controllerType);
            }
        }

        Debug.LogFormat("Add the service map {0} action in the World {1} map", aem.elementIdentifierName, worldMouseMap.controllerType);
        // Set Defaults for LMB
        int actionId = ReInput.mapping.GetActionId("Defaults");
        // If the new element is the left mouse button, a positive "Defaults" entry on that button
        // is added to the World mouse map as well, whatever action was bound.
        if (aem.elementIdentifierName == "Left Mouse Button")
        {
            worldMouseMap.CreateElementMap(actionId, Pole.Positive, aem.
            elementIdentifierId, ControllerElementType.Button, AxisRange.Positive, false);
        }

        // Debug button mapping.
        DebugMapping();

        // The callback runs before Hide, and it is cleared so it cannot run a second time.
        warningCompleteCallback();
        warningCompleteCallback = null;

        Hide();
    }

    /// <summary>
    /// Deletes each button entry in the map that has the given action id and the same pole as aem.
    /// Three entries are kept: aem itself, entries on other poles, and entries on prohibited keys.
    /// The array is fetched before the loop, so deletions do not disturb it.
    /// </summary>
    private void DeleteActions(ControllerMap controllerMap, ActionElementMap aem, int actionId)
    {
        // This deletes all button mappings.
        ActionElementMap[] buttons = controllerMap.GetButtonMaps();
        for (int j = 0; j < buttons.Length; j++)
        {
            // Don't delete new action
            if (buttons[j] == aem)
            {
                continue;
            }

            // Only delete matching actions in the correct range
            if (buttons[j].actionId != actionId)
            {
                continue;
            }

            if (buttons[j].axisContribution != aem.axisContribution)
            {
                continue;
            }

            if (ProhibitedKey(buttons[j].keyCode))
            {
                continue;
            }

            controllerMap.DeleteElementMap(buttons[j].id);
            Debug.LogFormat("Deleted: {0}({1}) in the {2} map", buttons[j].actionDescriptiveName, buttons[j].elementIdentifierName, controllerMap.controllerType);
        }
    }

    // A callback that is called when input mapping stops. This may occur when input is successfully mapped, when the Escape key is pressed or the maximum time elapses.
    void OnStopped(InputMapper.StoppedEventData data)
    {
        // Re-Enable UI Bindings
        player.controllers.maps.SetMapsEnabled(true, uiCategory);
    }

    /// <summary>
    /// Used in two places. OnConflictFound rejects conflicts on these keys apart from four arrow
    /// cases, and DeleteActions never removes a binding on them.
    /// </summary>
    private bool ProhibitedKey(KeyCode keyCode)
    {
        switch (keyCode)
        {
            case KeyCode.Return:
            case KeyCode.LeftBracket:
            case KeyCode.RightBracket:
            case KeyCode.Minus:
            case KeyCode.Equals:
            case KeyCode.RightArrow:
            case KeyCode.LeftArrow:
            case KeyCode.UpArrow:
            case KeyCode.DownArrow:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Consulted only when the conflicting element is the left mouse button, so these actions
    /// cannot be moved onto it.
    /// </summary>
    private bool ProhibitedActions(InputAction inputAction)
    {
        switch (inputAction.descriptiveName)
        {
            case "Swap Character":
            case "ToggleInventory":
            case "Interact":
            case "Sort":
            case "Move Horizontal":
            case "Move Vertical":
            case "Spell1":
            case "Spell2":
            case "Spell3":
            case "Spell4":
                return true;

            default:
                return false;
        }
    }

    private void ShowProhibitAction(InputMapper.ConflictFoundEventData data)
    {
        // respond with an Ignore - ignores the action.
        data.responseCallback(InputMapper.ConflictResponse.Ignore);

        inputMapper_keyboard.Stop();
        inputMapper_mouse.Stop();

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
        // Listening restarts only after the warning ends, and only if the callback is still set,
        // that is, if the back button has not closed the prompt meanwhile.
        _listItem.UpdateViewProhibitedKey(() =>
        {
            // The back button may have closed the prompt while the warning played.
            if (warningCompleteCallback != null)
                StartCoroutine(StartRebind());
        });
    }

    // A callback that is called when the input mapper detects a conflict that may require user intervention.
    void OnConflictFound(InputMapper.ConflictFoundEventData data)
    {
        // Check for conflicts with the UI, so that UI, SwapCharacter, and Inventory can't be cleared. 
        DebugMapping();

        // Checks run in order. Prohibited keys come first, then left mouse button on a protected
        // action, then Escape, and anything else is replaced.
        if (ProhibitedKey(data.assignment.keyCode))
        {
            // An arrow may take a conflict only for its own direction. LeftArrow on Move
            // Horizontal's negative pole passes, but LeftArrow on Move Vertical falls through to
            // the rejection.
            if (data.assignment.keyCode == KeyCode.LeftArrow
                && data.assignment.action.descriptiveName == "Move Horizontal"
                && data.assignment.axisContribution == Pole.Negative)
            {
                //replace
                data.responseCallback(InputMapper.ConflictResponse.Replace);
                Hide();
                return;
            }

            if (data.assignment.keyCode == KeyCode.RightArrow
                && data.assignment.action.descriptiveName == "Move Horizontal"
                && data.assignment.axisContribution == Pole.Positive)
            {
                //replace
                data.responseCallback(InputMapper.ConflictResponse.Replace);
                Hide();
                return;
            }

            if (data.assignment.keyCode == KeyCode.UpArrow
                && data.assignment.action.descriptiveName == "Move Vertical"
                && data.assignment.axisContribution == Pole.Positive)
            {
                //replace
                data.responseCallback(InputMapper.ConflictResponse.Replace);
                Hide();
                return;
            }

            if (data.assignment.keyCode == KeyCode.DownArrow
                && data.assignment.action.descriptiveName == "Move Vertical"
                && data.assignment.axisContribution == Pole.Negative)
            {
                //replace
                data.responseCallback(InputMapper.ConflictResponse.Replace);
                Hide();
                return;
            }

            ShowProhibitAction(data);
            return;
        }

        // Matched by the element's display text, not by id.
        if (data.assignment.elementDisplayName == "Left Mouse Button" && ProhibitedActions(data.assignment.action))
        {
            ShowProhibitAction(data);
            return;
        }
  
        // Escape is handled only as a conflict: Cancel drops the assignment, both mappers stop,
        // and the callback runs once before HideCancel.
        if (data.assignment.keyCode == KeyCode.Escape)
        {
            // respond with a Cancel - prevents assignment screen from closing, and ignores the action.
            data.responseCallback(InputMapper.ConflictResponse.Cancel);
            inputMapper_keyboard.Stop();
            inputMapper_mouse.Stop();
            warningCompleteCallback();
            warningCompleteCallback = null;
            HideCancel();
        }
        else
        {
            //all good
            data.responseCallback(InputMapper.ConflictResponse.Replace);
            Hide();
        }
    }

    /// <summary>
    /// Maps World action names to UI action ids by name. "Move Left" and "Move Right" both give
    /// UIHorizontal, and the mirrored entry tells them apart by pole. Unknown names return -1.
    /// </summary>
    private int GetActionIdUI(string actionDescriptiveName)
    {
        switch (actionDescriptiveName)
        {
            case "Move Right":
                return ReInput.mapping.GetActionId("UIHorizontal");

            case "Move Left":
                return ReInput.mapping.GetActionId("UIHorizontal");

            case "Move Up":
                return ReInput.mapping.GetActionId("UIVertical");

            case "Move Down":
                return ReInput.mapping.GetActionId("UIVertical");

            case "Interact":
                return ReInput.mapping.GetActionId("UISubmit");

            case "ToggleInventory":
                return ReInput.mapping.GetActionId("UIExit");

            case "Sort":
                return ReInput.mapping.GetActionId("UISort");

            case "Swap Character":
                return ReInput.mapping.GetActionId("UISwap");

            case "Spell1":
                return ReInput.mapping.GetActionId("UISpell1");

            case "Spell2":
                return ReInput.mapping.GetActionId("UISpell2");

            case "Spell3":
                return ReInput.mapping.GetActionId("UISpell3");

            case "Spell4":
                return ReInput.mapping.GetActionId("UISpell4");

            case "TopLeft":
                return ReInput.mapping.GetActionId("UITopLeft");

            case "TopRight":
                return ReInput.mapping.GetActionId("UITopRight");

            case "BottomLeft":
                return ReInput.mapping.GetActionId("UIBottomLeft");

            case "BottomRight":
                return ReInput.mapping.GetActionId("UIBottomRight");

            default:
                return -1;
        }
    }

    private void DebugMapping()
    {
        // Logs every button entry of player 0's keyboard and mouse maps, each headed by its
        // category id; it runs on each conflict and after each mapping.
        foreach (ControllerMap map in player.controllers.maps.GetMaps(ControllerType.Keyboard, 0))
        {
            Debug.LogFormat("Keyboard map {0}:", map.categoryId);

            for (int i = 0; i < map.buttonMapCount; i++)
            {
                // The ActionElementMap is the mapping between an Action and an element
                // from a game controller, like a button or an axis.
                ActionElementMap aem = map.GetButtonMap(i);
                Debug.LogFormat("   {0}, {1}", aem.actionDescriptiveName, aem.elementIdentifierName);
            }
        }

        foreach (ControllerMap map in player.controllers.maps.GetMaps(ControllerType.Mouse, 0))
        {
            Debug.LogFormat("Mouse map {0}:", map.categoryId);

            for (int i = 0; i < map.buttonMapCount; i++)
            {
                // The ActionElementMap is the mapping between an Action and an element
                // from a game controller, like a button or an axis.
                ActionElementMap aem = map.GetButtonMap(i);
                Debug.LogFormat("   {0}, {1}", aem.actionDescriptiveName, aem.elementIdentifierName);
            }
        }
    }
}
