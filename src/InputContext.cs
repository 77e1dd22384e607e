/*
 * Keeps the input world's one-of-a-kind state, with each of eight unique components on its own
 * entity and the same five accessors for each. Reads go through the matcher's group and
 * GetSingleEntity. Set makes a new entity and adds the component, Replace changes the existing
 * component or falls back to Set, and Remove destroys the holding entity. Call Set only while hasX
 * is false, and read the component or call Remove only while it is true; Replace works in both
 * states.
 */
using UnityEngine;

/// <summary>
/// The context for input entities. Each unique component lives on its own entity, found through the
/// group of its matcher;
/// GetSingleEntity returns null when none matches and throws when more than one does.
/// </summary>
public sealed class InputContext : Entitas.Context<InputEntity> {

    /// <summary>
    /// The base arguments do five things: size every entity's component array from the generated
    /// lookup, start entity creation indices at 0, name the context "Input" with component names
    /// and types for errors and debugging, give each entity an UnsafeAERC (which counts retains
    /// without recording who holds them), and build plain InputEntity instances.
    /// </summary>
    public InputContext()
            : base(
                InputComponentsLookup.TotalComponents,
                0,
                new Entitas.ContextInfo(
                    "Input",
                    InputComponentsLookup.componentNames,
                    InputComponentsLookup.componentTypes
                ),
                entity => new Entitas.UnsafeAERC(),
                () => new InputEntity()
            ) {
    }

    // ActiveInputSystem

    public InputEntity activeInputSystemEntity { get { return GetGroup(InputMatcher.ActiveInputSystem).GetSingleEntity(); } }
    /// <summary>
    /// Throws NullReferenceException while no entity holds ActiveInputSystem; check
    /// hasActiveInputSystem first.
    /// </summary>
    public ActiveInputSystemComponent activeInputSystem { get { return activeInputSystemEntity.activeInputSystem; } }
    /// <summary>
    /// True with exactly one holder and false with none. With two or more it throws from
    /// GetSingleEntity instead of answering true, which Set alone cannot cause because it refuses a
    /// second holder.
    /// </summary>
    public bool hasActiveInputSystem { get { return activeInputSystemEntity != null; } }

    /// <summary>
    /// The check comes before CreateEntity, so a refused call leaves no empty entity behind. The
    /// returned entity lets the caller add more components to the holder.
    /// </summary>
    public InputEntity SetActiveInputSystem(Feature newValue) {
        if (hasActiveInputSystem) {
            throw new Entitas.EntitasException("Could not set ActiveInputSystem!\n" + this + " already has an entity with ActiveInputSystemComponent!",
                "You should check if the context already has a activeInputSystemEntity before setting it or use context.ReplaceActiveInputSystem().");
        }
        // The new entity joins the ActiveInputSystem group only once the component is added on the
        // next line; before that hasActiveInputSystem still reads false.
        var entity = CreateEntity();
        entity.AddActiveInputSystem(newValue);
        return entity;
    }

    /// <summary>
    /// With no holder this takes the Set path, whose check cannot fail because the entity was just
    /// found null. With one holder it swaps the component on the same entity, so code keeping
    /// activeInputSystemEntity still has a valid reference.
    /// </summary>
    public void ReplaceActiveInputSystem(Feature newValue) {
        var entity = activeInputSystemEntity;
        if (entity == null) {
            entity = SetActiveInputSystem(newValue);
        } else {
            entity.ReplaceActiveInputSystem(newValue);
        }
    }

    public void RemoveActiveInputSystem() {
        // Destroys the whole holder entity, not only the component, so anything else added to it
        // is gone too. With no holder the call is made on null and throws NullReferenceException.
        activeInputSystemEntity.Destroy();
    }

    // Cursor

    public InputEntity cursorEntity { get { return GetGroup(InputMatcher.Cursor).GetSingleEntity(); } }
    /// <summary>
    /// Throws NullReferenceException while no entity holds Cursor; check hasCursor first.
    /// </summary>
    public CursorComponent cursor { get { return cursorEntity.cursor; } }
    /// <summary>
    /// GetGroup hands back the context's cached group for the same matcher, so calling hasCursor or
    /// cursor often does not rebuild the group.
    /// </summary>
    public bool hasCursor { get { return cursorEntity != null; } }

    /// <summary>
    /// Unlike ReplaceCursor, this refuses when a Cursor holder already exists; the one bool is all
    /// AddCursor is given.
    /// </summary>
    public InputEntity SetCursor(bool newEnabled) {
        if (hasCursor) {
            throw new Entitas.EntitasException("Could not set Cursor!\n" + this + " already has an entity with CursorComponent!",
                "You should check if the context already has a cursorEntity before setting it or use context.ReplaceCursor().");
        }
        var entity = CreateEntity();
        entity.AddCursor(newEnabled);
        return entity;
    }

    /// <summary>
    /// Use this rather than SetCursor when the cursor may already exist: the null branch reaches
    /// SetCursor only when no holder exists, so the already-exists error cannot come from here.
    /// </summary>
    public void ReplaceCursor(bool newEnabled) {
        var entity = cursorEntity;
        if (entity == null) {
            entity = SetCursor(newEnabled);
        } else {
            entity.ReplaceCursor(newEnabled);
        }
    }

    public void RemoveCursor() {
        cursorEntity.Destroy();
    }

    // InputMoveTarget

    public InputEntity inputMoveTargetEntity { get { return GetGroup(InputMatcher.InputMoveTarget).GetSingleEntity(); } }
    /// <summary>
    /// Throws NullReferenceException while no entity holds InputMoveTarget; check
    /// hasInputMoveTarget first.
    /// </summary>
    public InputMoveTargetComponent inputMoveTarget { get { return inputMoveTargetEntity.inputMoveTarget; } }
    public bool hasInputMoveTarget { get { return inputMoveTargetEntity != null; } }

    /// <summary>
    /// The Transform is passed on as given; this method does not check it.
    /// </summary>
    public InputEntity SetInputMoveTarget(Transform newValue) {
        if (hasInputMoveTarget) {
            throw new Entitas.EntitasException("Could not set InputMoveTarget!\n" + this + " already has an entity with InputMoveTargetComponent!",
                "You should check if the context already has a inputMoveTargetEntity before setting it or use context.ReplaceInputMoveTarget().");
        }
        var entity = CreateEntity();
        entity.AddInputMoveTarget(newValue);
        return entity;
    }

    public void ReplaceInputMoveTarget(Transform newValue) {
        var entity = inputMoveTargetEntity;
        if (entity == null) {
            entity = SetInputMoveTarget(newValue);
        } else {
            entity.ReplaceInputMoveTarget(newValue);
        }
    }

    public void RemoveInputMoveTarget() {
        inputMoveTargetEntity.Destroy();
    }

    // InputSelectedGameEntity

    public InputEntity inputSelectedGameEntityEntity { get { return GetGroup(InputMatcher.InputSelectedGameEntity).GetSingleEntity(); } }
    /// <summary>
    /// Throws NullReferenceException while no entity holds InputSelectedGameEntity; check
    /// hasInputSelectedGameEntity first.
    /// </summary>
    public InputSelectedGameEntityComponent inputSelectedGameEntity { get { return inputSelectedGameEntityEntity.inputSelectedGameEntity; } }
    public bool hasInputSelectedGameEntity { get { return inputSelectedGameEntityEntity != null; } }

    /// <summary>
    /// The stored GameEntity belongs to a different context from the holder entity created here.
    /// </summary>
    public InputEntity SetInputSelectedGameEntity(GameEntity newValue) {
        if (hasInputSelectedGameEntity) {
            throw new Entitas.EntitasException("Could not set InputSelectedGameEntity!\n" + this + " already has an entity with InputSelectedGameEntityComponent!",
                "You should check if the context already has a inputSelectedGameEntityEntity before setting it or use context.ReplaceInputSelectedGameEntity().");
        }
        var entity = CreateEntity();
        entity.AddInputSelectedGameEntity(newValue);
        return entity;
    }

    public void ReplaceInputSelectedGameEntity(GameEntity newValue) {
        var entity = inputSelectedGameEntityEntity;
        if (entity == null) {
            entity = SetInputSelectedGameEntity(newValue);
        } else {
            entity.ReplaceInputSelectedGameEntity(newValue);
        }
    }

    public void RemoveInputSelectedGameEntity() {
        inputSelectedGameEntityEntity.Destroy();
    }

    // InputState

    public InputEntity inputStateEntity { get { return GetGroup(InputMatcher.InputState).GetSingleEntity(); } }
    /// <summary>
    /// Throws NullReferenceException while no entity holds InputState; check hasInputState first.
    /// </summary>
    public InputStateComponent inputState { get { return inputStateEntity.inputState; } }
    public bool hasInputState { get { return inputStateEntity != null; } }

    public InputEntity SetInputState(InputState newValue) {
        if (hasInputState) {
            throw new Entitas.EntitasException("Could not set InputState!\n" + this + " already has an entity with InputStateComponent!",
                "You should check if the context already has a inputStateEntity before setting it or use context.ReplaceInputState().");
        }
        var entity = CreateEntity();
        entity.AddInputState(newValue);
        return entity;
    }

    public void ReplaceInputState(InputState newValue) {
        var entity = inputStateEntity;
        if (entity == null) {
            entity = SetInputState(newValue);
        } else {
            entity.ReplaceInputState(newValue);
        }
    }

    /// <summary>
    /// After this, reading inputState throws until SetInputState or ReplaceInputState runs again.
    /// </summary>
    public void RemoveInputState() {
        inputStateEntity.Destroy();
    }

    // InputSystem

    public InputEntity inputSystemEntity { get { return GetGroup(InputMatcher.InputSystem).GetSingleEntity(); } }
    /// <summary>
    /// Throws NullReferenceException while no entity holds InputSystem; check hasInputSystem first.
    /// </summary>
    public InputSystemComponent inputSystem { get { return inputSystemEntity.inputSystem; } }
    public bool hasInputSystem { get { return inputSystemEntity != null; } }

    /// <summary>
    /// Both values go onto one component, so there is no way here to set only one of them.
    /// </summary>
    public InputEntity SetInputSystem(ConsoleInputSystems newConsole, TouchInputSystems newTouch) {
        if (hasInputSystem) {
            throw new Entitas.EntitasException("Could not set InputSystem!\n" + this + " already has an entity with InputSystemComponent!",
                "You should check if the context already has a inputSystemEntity before setting it or use context.ReplaceInputSystem().");
        }
        var entity = CreateEntity();
        entity.AddInputSystem(newConsole, newTouch);
        return entity;
    }

    /// <summary>
    /// Replace also takes both values. To change one, pass the other as it currently is, read from
    /// inputSystem while hasInputSystem is true.
    /// </summary>
    public void ReplaceInputSystem(ConsoleInputSystems newConsole, TouchInputSystems newTouch) {
        var entity = inputSystemEntity;
        if (entity == null) {
            entity = SetInputSystem(newConsole, newTouch);
        } else {
            entity.ReplaceInputSystem(newConsole, newTouch);
        }
    }

    public void RemoveInputSystem() {
        inputSystemEntity.Destroy();
    }

    // InputSystemType

    public InputEntity inputSystemTypeEntity { get { return GetGroup(InputMatcher.InputSystemType).GetSingleEntity(); } }
    /// <summary>
    /// Throws NullReferenceException while no entity holds InputSystemType; check
    /// hasInputSystemType first.
    /// </summary>
    public InputSystemTypeComponent inputSystemType { get { return inputSystemTypeEntity.inputSystemType; } }
    /// <summary>
    /// Same single-holder rule as the other has properties: false for none, true for one, an
    /// exception for more.
    /// </summary>
    public bool hasInputSystemType { get { return inputSystemTypeEntity != null; } }

    public InputEntity SetInputSystemType(InputSystemType newValue) {
        if (hasInputSystemType) {
            throw new Entitas.EntitasException("Could not set InputSystemType!\n" + this + " already has an entity with InputSystemTypeComponent!",
                "You should check if the context already has a inputSystemTypeEntity before setting it or use context.ReplaceInputSystemType().");
        }
        var entity = CreateEntity();
        entity.AddInputSystemType(newValue);
        return entity;
    }

    public void ReplaceInputSystemType(InputSystemType newValue) {
        var entity = inputSystemTypeEntity;
        if (entity == null) {
            entity = SetInputSystemType(newValue);
        } else {
            entity.ReplaceInputSystemType(newValue);
        }
    }

    public void RemoveInputSystemType() {
        inputSystemTypeEntity.Destroy();
    }

    // TouchKitBridge

    public InputEntity touchKitBridgeEntity { get { return GetGroup(InputMatcher.TouchKitBridge).GetSingleEntity(); } }
    /// <summary>
    /// Throws NullReferenceException while no entity holds TouchKitBridge; check hasTouchKitBridge
    /// first.
    /// </summary>
    public TouchKitBridgeComponent touchKitBridge { get { return touchKitBridgeEntity.touchKitBridge; } }
    public bool hasTouchKitBridge { get { return touchKitBridgeEntity != null; } }

    public InputEntity SetTouchKitBridge(TouchKitBridge newValue) {
        if (hasTouchKitBridge) {
            throw new Entitas.EntitasException("Could not set TouchKitBridge!\n" + this + " already has an entity with TouchKitBridgeComponent!",
                "You should check if the context already has a touchKitBridgeEntity before setting it or use context.ReplaceTouchKitBridge().");
        }
        var entity = CreateEntity();
        entity.AddTouchKitBridge(newValue);
        return entity;
    }

    public void ReplaceTouchKitBridge(TouchKitBridge newValue) {
        var entity = touchKitBridgeEntity;
        if (entity == null) {
            entity = SetTouchKitBridge(newValue);
        } else {
            entity.ReplaceTouchKitBridge(newValue);
        }
    }

    public void RemoveTouchKitBridge() {
        // As with the other Remove methods, the holder is destroyed rather than emptied, so a
        // later SetTouchKitBridge makes a fresh entity.
        touchKitBridgeEntity.Destroy();
    }
}
