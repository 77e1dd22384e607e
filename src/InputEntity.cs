/*
 * Gives Input entities typed access to each slot in InputComponentsLookup. Every component follows
 * one pattern: a getter that casts the stored component, a has-check, and Add, Replace and Remove
 * methods. Add and Replace take an instance for the slot from CreateComponent, fill every field,
 * then hand it to the base Entity. Add expects an empty slot, Replace fills or overwrites it, and
 * Remove clears it. The two listener components also get single-listener Add and Remove overloads.
 * These edit the held list and then go through Replace, so every change passes the entity's
 * replace path.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Rewired;
using UnityEngine;

public sealed class InputEntity : Entity {
    /// <summary>
    /// Casts whatever sits in the ActiveInputSystem slot. Entitas throws when the slot is empty, so
    /// check hasActiveInputSystem first.
    /// </summary>
    public ActiveInputSystemComponent activeInputSystem {
        get { return (ActiveInputSystemComponent)GetComponent(InputComponentsLookup.ActiveInputSystem); }
    }

    public bool hasActiveInputSystem {
        get { return HasComponent(InputComponentsLookup.ActiveInputSystem); }
    }

    /// <summary>
    /// CreateComponent may hand back a pooled instance still holding an earlier value, so value is
    /// overwritten before AddComponent. Entitas throws if this entity already has the component.
    /// </summary>
    public void AddActiveInputSystem(Feature newValue) {
        var index = InputComponentsLookup.ActiveInputSystem;
        var component = (ActiveInputSystemComponent)CreateComponent(index, typeof(ActiveInputSystemComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Unlike Add, ReplaceComponent also works on an empty slot. The previous instance goes back to
    /// the pool, so a reference to it kept from before this call should not be used afterwards.
    /// </summary>
    public void ReplaceActiveInputSystem(Feature newValue) {
        var index = InputComponentsLookup.ActiveInputSystem;
        var component = (ActiveInputSystemComponent)CreateComponent(index, typeof(ActiveInputSystemComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if the component is absent; the removed instance is returned to the pool.
    /// </summary>
    public void RemoveActiveInputSystem() {
        RemoveComponent(InputComponentsLookup.ActiveInputSystem);
    }

    public AnyInputSystemTypeListenerComponent anyInputSystemTypeListener {
        get { return (AnyInputSystemTypeListenerComponent)GetComponent(InputComponentsLookup.AnyInputSystemTypeListener); }
    }

    public bool hasAnyInputSystemTypeListener {
        get { return HasComponent(InputComponentsLookup.AnyInputSystemTypeListener); }
    }

    /// <summary>
    /// Stores the given list by reference, so later changes made to that same list show through the
    /// component.
    /// </summary>
    public void AddAnyInputSystemTypeListener(System.Collections.Generic.List<IAnyInputSystemTypeListener> newValue) {
        var index = InputComponentsLookup.AnyInputSystemTypeListener;
        var component = (AnyInputSystemTypeListenerComponent)CreateComponent(index, typeof(AnyInputSystemTypeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace with the list already held still raises the entity's replace event. The
    /// single-listener overloads below rely on this.
    /// </summary>
    public void ReplaceAnyInputSystemTypeListener(System.Collections.Generic.List<IAnyInputSystemTypeListener> newValue) {
        var index = InputComponentsLookup.AnyInputSystemTypeListener;
        var component = (AnyInputSystemTypeListenerComponent)CreateComponent(index, typeof(AnyInputSystemTypeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyInputSystemTypeListener() {
        RemoveComponent(InputComponentsLookup.AnyInputSystemTypeListener);
    }

    /// <summary>
    /// Reuses the current list when the component exists, otherwise starts a new one. For example,
    /// with listeners [a], adding b leaves [a, b] in the same list instance. Replace is then called
    /// so the entity reports the change instead of it happening silently inside the list.
    /// </summary>
    public void AddAnyInputSystemTypeListener(IAnyInputSystemTypeListener value) {
        var list = hasAnyInputSystemTypeListener ? anyInputSystemTypeListener.value : new List<IAnyInputSystemTypeListener>();
        list.Add(value);
        ReplaceAnyInputSystemTypeListener(list);
    }

    /// <summary>
    /// Reads the list directly, so the component must be present. With the default flag, removing a
    /// from [a] leaves Count 0 and the whole component is removed. With removeComponentWhenEmpty
    /// false, the component is kept holding an empty list. A value not in the list leaves it
    /// unchanged, but Replace still runs.
    /// </summary>
    public void RemoveAnyInputSystemTypeListener(IAnyInputSystemTypeListener value, bool removeComponentWhenEmpty = true) {
        var list = anyInputSystemTypeListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveAnyInputSystemTypeListener();
        } else {
            ReplaceAnyInputSystemTypeListener(list);
        }
    }

    /// <summary>
    /// Same cast-and-throw-if-absent rule as the other getters; the enabled flag lives on the
    /// returned component.
    /// </summary>
    public CursorComponent cursor {
        get { return (CursorComponent)GetComponent(InputComponentsLookup.Cursor); }
    }

    public bool hasCursor {
        get { return HasComponent(InputComponentsLookup.Cursor); }
    }

    /// <summary>
    /// Writes the enabled flag explicitly, because a pooled CursorComponent could otherwise carry
    /// over an older flag.
    /// </summary>
    public void AddCursor(bool newEnabled) {
        var index = InputComponentsLookup.Cursor;
        var component = (CursorComponent)CreateComponent(index, typeof(CursorComponent));
        component.enabled = newEnabled;
        AddComponent(index, component);
    }

    public void ReplaceCursor(bool newEnabled) {
        var index = InputComponentsLookup.Cursor;
        var component = (CursorComponent)CreateComponent(index, typeof(CursorComponent));
        component.enabled = newEnabled;
        ReplaceComponent(index, component);
    }

    public void RemoveCursor() {
        RemoveComponent(InputComponentsLookup.Cursor);
    }

    /// <summary>
    /// Returns the stored action component; its actionId is the plain int given to Add or Replace.
    /// </summary>
    public InputActionComponent inputAction {
        get { return (InputActionComponent)GetComponent(InputComponentsLookup.InputAction); }
    }

    public bool hasInputAction {
        get { return HasComponent(InputComponentsLookup.InputAction); }
    }

    /// <summary>
    /// actionId is stored as given, with no range or lookup check here.
    /// </summary>
    public void AddInputAction(int newActionId) {
        var index = InputComponentsLookup.InputAction;
        var component = (InputActionComponent)CreateComponent(index, typeof(InputActionComponent));
        component.actionId = newActionId;
        AddComponent(index, component);
    }

    public void ReplaceInputAction(int newActionId) {
        var index = InputComponentsLookup.InputAction;
        var component = (InputActionComponent)CreateComponent(index, typeof(InputActionComponent));
        component.actionId = newActionId;
        ReplaceComponent(index, component);
    }

    public void RemoveInputAction() {
        RemoveComponent(InputComponentsLookup.InputAction);
    }

    public InputActionDataComponent inputActionData {
        get { return (InputActionDataComponent)GetComponent(InputComponentsLookup.InputActionData); }
    }

    public bool hasInputActionData {
        get { return HasComponent(InputComponentsLookup.InputActionData); }
    }

    /// <summary>
    /// The Rewired event data is assigned to value as it is passed in; nothing here reads or checks
    /// its contents.
    /// </summary>
    public void AddInputActionData(Rewired.InputActionEventData newValue) {
        var index = InputComponentsLookup.InputActionData;
        var component = (InputActionDataComponent)CreateComponent(index, typeof(InputActionDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputActionData(Rewired.InputActionEventData newValue) {
        var index = InputComponentsLookup.InputActionData;
        var component = (InputActionDataComponent)CreateComponent(index, typeof(InputActionDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputActionData() {
        RemoveComponent(InputComponentsLookup.InputActionData);
    }

    /// <summary>
    /// Holds a pair of floats, x and y, set together by Add and Replace.
    /// </summary>
    public InputAxisComponent inputAxis {
        get { return (InputAxisComponent)GetComponent(InputComponentsLookup.InputAxis); }
    }

    public bool hasInputAxis {
        get { return HasComponent(InputComponentsLookup.InputAxis); }
    }

    /// <summary>
    /// Both axes are written on every call, so a pooled component never keeps a stale x or y. For
    /// example, Add(0.5f, -1f) stores exactly those two values.
    /// </summary>
    public void AddInputAxis(float newX, float newY) {
        var index = InputComponentsLookup.InputAxis;
        var component = (InputAxisComponent)CreateComponent(index, typeof(InputAxisComponent));
        component.x = newX;
        component.y = newY;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing both axes at once means one replace event per update rather than one per axis.
    /// </summary>
    public void ReplaceInputAxis(float newX, float newY) {
        var index = InputComponentsLookup.InputAxis;
        var component = (InputAxisComponent)CreateComponent(index, typeof(InputAxisComponent));
        component.x = newX;
        component.y = newY;
        ReplaceComponent(index, component);
    }

    public void RemoveInputAxis() {
        RemoveComponent(InputComponentsLookup.InputAxis);
    }

    public InputMoveTargetComponent inputMoveTarget {
        get { return (InputMoveTargetComponent)GetComponent(InputComponentsLookup.InputMoveTarget); }
    }

    public bool hasInputMoveTarget {
        get { return HasComponent(InputComponentsLookup.InputMoveTarget); }
    }

    /// <summary>
    /// Holds a UnityEngine.Transform reference, not a copied position. The component therefore
    /// reflects the transform's later movement until it is replaced or removed.
    /// </summary>
    public void AddInputMoveTarget(UnityEngine.Transform newValue) {
        var index = InputComponentsLookup.InputMoveTarget;
        var component = (InputMoveTargetComponent)CreateComponent(index, typeof(InputMoveTargetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputMoveTarget(UnityEngine.Transform newValue) {
        var index = InputComponentsLookup.InputMoveTarget;
        var component = (InputMoveTargetComponent)CreateComponent(index, typeof(InputMoveTargetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputMoveTarget() {
        RemoveComponent(InputComponentsLookup.InputMoveTarget);
    }

    public InputPlayerIdComponent inputPlayerId {
        get { return (InputPlayerIdComponent)GetComponent(InputComponentsLookup.InputPlayerId); }
    }

    public bool hasInputPlayerId {
        get { return HasComponent(InputComponentsLookup.InputPlayerId); }
    }

    /// <summary>
    /// The player id is a plain int stored as given; no validation happens here.
    /// </summary>
    public void AddInputPlayerId(int newValue) {
        var index = InputComponentsLookup.InputPlayerId;
        var component = (InputPlayerIdComponent)CreateComponent(index, typeof(InputPlayerIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputPlayerId(int newValue) {
        var index = InputComponentsLookup.InputPlayerId;
        var component = (InputPlayerIdComponent)CreateComponent(index, typeof(InputPlayerIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputPlayerId() {
        RemoveComponent(InputComponentsLookup.InputPlayerId);
    }

    /// <summary>
    /// Returns the component that refers to an entity from the GameEntity side, kept alongside this
    /// input entity's other components.
    /// </summary>
    public InputSelectedGameEntityComponent inputSelectedGameEntity {
        get { return (InputSelectedGameEntityComponent)GetComponent(InputComponentsLookup.InputSelectedGameEntity); }
    }

    public bool hasInputSelectedGameEntity {
        get { return HasComponent(InputComponentsLookup.InputSelectedGameEntity); }
    }

    /// <summary>
    /// Stores a reference to a GameEntity, linking this input entity to an entity of another
    /// context.
    /// </summary>
    public void AddInputSelectedGameEntity(GameEntity newValue) {
        var index = InputComponentsLookup.InputSelectedGameEntity;
        var component = (InputSelectedGameEntityComponent)CreateComponent(index, typeof(InputSelectedGameEntityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputSelectedGameEntity(GameEntity newValue) {
        var index = InputComponentsLookup.InputSelectedGameEntity;
        var component = (InputSelectedGameEntityComponent)CreateComponent(index, typeof(InputSelectedGameEntityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputSelectedGameEntity() {
        RemoveComponent(InputComponentsLookup.InputSelectedGameEntity);
    }

    /// <summary>
    /// The component carries two fields, value and state, which Add and Replace always set
    /// together.
    /// </summary>
    public InputStateCommandComponent inputStateCommand {
        get { return (InputStateCommandComponent)GetComponent(InputComponentsLookup.InputStateCommand); }
    }

    public bool hasInputStateCommand {
        get { return HasComponent(InputComponentsLookup.InputStateCommand); }
    }

    /// <summary>
    /// Sets both the command and the InputState on each call, so neither field keeps a leftover
    /// from a pooled instance.
    /// </summary>
    public void AddInputStateCommand(InputStateCommand newValue, InputState newState) {
        var index = InputComponentsLookup.InputStateCommand;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing swaps in a new instance with both fields filled, instead of editing the old
    /// component in place.
    /// </summary>
    public void ReplaceInputStateCommand(InputStateCommand newValue, InputState newState) {
        var index = InputComponentsLookup.InputStateCommand;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStateCommand() {
        RemoveComponent(InputComponentsLookup.InputStateCommand);
    }

    public InputStateComponent inputState {
        get { return (InputStateComponent)GetComponent(InputComponentsLookup.InputState); }
    }

    public bool hasInputState {
        get { return HasComponent(InputComponentsLookup.InputState); }
    }

    /// <summary>
    /// A separate component from the command above: this one stores only an InputState value.
    /// </summary>
    public void AddInputState(InputState newValue) {
        var index = InputComponentsLookup.InputState;
        var component = (InputStateComponent)CreateComponent(index, typeof(InputStateComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace also fills an empty slot, so it can set the state whether or not one was stored
    /// before.
    /// </summary>
    public void ReplaceInputState(InputState newValue) {
        var index = InputComponentsLookup.InputState;
        var component = (InputStateComponent)CreateComponent(index, typeof(InputStateComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputState() {
        RemoveComponent(InputComponentsLookup.InputState);
    }

    public InputStateListenerComponent inputStateListener {
        get { return (InputStateListenerComponent)GetComponent(InputComponentsLookup.InputStateListener); }
    }

    public bool hasInputStateListener {
        get { return HasComponent(InputComponentsLookup.InputStateListener); }
    }

    /// <summary>
    /// Same list-holding pattern as AnyInputSystemTypeListener, here for IInputStateListener
    /// instances attached to this entity.
    /// </summary>
    public void AddInputStateListener(System.Collections.Generic.List<IInputStateListener> newValue) {
        var index = InputComponentsLookup.InputStateListener;
        var component = (InputStateListenerComponent)CreateComponent(index, typeof(InputStateListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputStateListener(System.Collections.Generic.List<IInputStateListener> newValue) {
        var index = InputComponentsLookup.InputStateListener;
        var component = (InputStateListenerComponent)CreateComponent(index, typeof(InputStateListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStateListener() {
        RemoveComponent(InputComponentsLookup.InputStateListener);
    }

    /// <summary>
    /// Duplicates are not filtered. Adding the same listener twice stores it twice, and one Remove
    /// call takes out only its first occurrence.
    /// </summary>
    public void AddInputStateListener(IInputStateListener value) {
        var list = hasInputStateListener ? inputStateListener.value : new List<IInputStateListener>();
        list.Add(value);
        ReplaceInputStateListener(list);
    }

    /// <summary>
    /// Like the other listener removal, it requires the component to be present. It drops the
    /// component once the list empties, unless removeComponentWhenEmpty is false.
    /// </summary>
    public void RemoveInputStateListener(IInputStateListener value, bool removeComponentWhenEmpty = true) {
        var list = inputStateListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveInputStateListener();
        } else {
            ReplaceInputStateListener(list);
        }
    }

    /// <summary>
    /// The component carries two values, console and touch, set together by Add and Replace.
    /// </summary>
    public InputSystemComponent inputSystem {
        get { return (InputSystemComponent)GetComponent(InputComponentsLookup.InputSystem); }
    }

    public bool hasInputSystem {
        get { return HasComponent(InputComponentsLookup.InputSystem); }
    }

    /// <summary>
    /// Both the console and touch values are written on every call, even when only one of them
    /// differs from before.
    /// </summary>
    public void AddInputSystem(ConsoleInputSystems newConsole, TouchInputSystems newTouch) {
        var index = InputComponentsLookup.InputSystem;
        var component = (InputSystemComponent)CreateComponent(index, typeof(InputSystemComponent));
        component.console = newConsole;
        component.touch = newTouch;
        AddComponent(index, component);
    }

    public void ReplaceInputSystem(ConsoleInputSystems newConsole, TouchInputSystems newTouch) {
        var index = InputComponentsLookup.InputSystem;
        var component = (InputSystemComponent)CreateComponent(index, typeof(InputSystemComponent));
        component.console = newConsole;
        component.touch = newTouch;
        ReplaceComponent(index, component);
    }

    public void RemoveInputSystem() {
        RemoveComponent(InputComponentsLookup.InputSystem);
    }

    /// <summary>
    /// Returns the component holding an InputSystemType value in its value field.
    /// </summary>
    public InputSystemTypeComponent inputSystemType {
        get { return (InputSystemTypeComponent)GetComponent(InputComponentsLookup.InputSystemType); }
    }

    public bool hasInputSystemType {
        get { return HasComponent(InputComponentsLookup.InputSystemType); }
    }

    /// <summary>
    /// Stores the given InputSystemType in value before AddComponent, overwriting anything left in
    /// a pooled instance.
    /// </summary>
    public void AddInputSystemType(InputSystemType newValue) {
        var index = InputComponentsLookup.InputSystemType;
        var component = (InputSystemTypeComponent)CreateComponent(index, typeof(InputSystemTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputSystemType(InputSystemType newValue) {
        var index = InputComponentsLookup.InputSystemType;
        var component = (InputSystemTypeComponent)CreateComponent(index, typeof(InputSystemTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputSystemType() {
        RemoveComponent(InputComponentsLookup.InputSystemType);
    }

    public TouchKitBridgeComponent touchKitBridge {
        get { return (TouchKitBridgeComponent)GetComponent(InputComponentsLookup.TouchKitBridge); }
    }

    public bool hasTouchKitBridge {
        get { return HasComponent(InputComponentsLookup.TouchKitBridge); }
    }

    /// <summary>
    /// Stores the TouchKitBridge instance by reference in value.
    /// </summary>
    public void AddTouchKitBridge(TouchKitBridge newValue) {
        var index = InputComponentsLookup.TouchKitBridge;
        var component = (TouchKitBridgeComponent)CreateComponent(index, typeof(TouchKitBridgeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTouchKitBridge(TouchKitBridge newValue) {
        var index = InputComponentsLookup.TouchKitBridge;
        var component = (TouchKitBridgeComponent)CreateComponent(index, typeof(TouchKitBridgeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if no TouchKitBridge component is present, so callers check hasTouchKitBridge
    /// when unsure.
    /// </summary>
    public void RemoveTouchKitBridge() {
        RemoveComponent(InputComponentsLookup.TouchKitBridge);
    }
}
