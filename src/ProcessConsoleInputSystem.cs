using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Rewired;
using UnityEngine.EventSystems;
using DG.Tweening;
using Gardaro.Platforms;
using CatQuest;

public sealed class ProcessConsoleInputSystem : IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    readonly InputContext inputContext;
    readonly GameContext gameContext;
    readonly GameStateContext gameStateContext;
    readonly GUIContext gUIContext;

    readonly IGroup<InputEntity> inputAxes;
    readonly IGroup<InputEntity> inputActions;
    readonly IGroup<GameEntity> entities;
    List<InputEntity> inputActionsList = new List<InputEntity>();

    public ProcessConsoleInputSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        inputContext = contexts.input;
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
        gUIContext = contexts.gUI;

        inputAxes = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.InputAxis, InputMatcher.InputPlayerId));
        inputActions = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.InputPlayerId, InputMatcher.InputAction));
        entities = gameContext.GetGroup(GameMatcher
            .AllOf(GameMatcher.PlayerControlled, GameMatcher.PlayerId, GameMatcher.View).NoneOf(GameMatcher.AIPlayer));
    }

    public void Execute()
    {
        bool worldInputEnabled = inputContext.inputState.value == InputState.World;

        foreach (var inputAxisEntity in inputAxes)
        {
            foreach (var entity in entities)
            {
                if (inputAxisEntity.inputPlayerId.value == entity.playerId.value)
                {
                    //
                    //MOVE DIRECTION
                    //
                    Vector2 moveDirection = entity.moveDirection.value;

                    if (!worldInputEnabled)
                    {
                        moveDirection.Set(0f, 0f);
                    } 
                    else 
                    {
                        moveDirection.Set(inputAxisEntity.inputAxis.x, inputAxisEntity.inputAxis.y);

                        moveDirection.Normalize();
                    }

                    entity.ReplaceMoveDirection(moveDirection);

                    bool hasX = !Mathf.Approximately(moveDirection.x, 0f);
                    bool hasY = !Mathf.Approximately(moveDirection.y, 0f);

                    entity.isMoving = entity.isMovable && (hasX || hasY);

                    if (entity.isMoving)
                    {
                        entity.facing.value = moveDirection;
                    }
                }
            }
        }

        bool inputReset = false;

        inputActions.GetEntities(inputActionsList);

        foreach (var inputActionEntity in inputActionsList)
        {
            InputActionEventType inputType = InputActionEventType.ButtonStillPressedWhenScreenFocusRestored;
            if (inputActionEntity.hasInputActionData)
            {
                inputType = inputActionEntity.inputActionData.value.eventType;
            }

            int actionId = inputActionEntity.inputAction.actionId;
            actionId = PS4Utility.SwapActionIdWithSystemSetting(actionId);

            if (entities.count == 0)
            {
                if ((inputType == InputActionEventType.ButtonLongPressed) && (
                    actionId == (int)GameActions.GlobalDirectionRight
                 || actionId == (int)GameActions.GlobalDirectionUp
                    )) gUIContext.gUIBaseEntity.ReplaceUIInput (9999999, UIInputActions.Right);

                if ((inputType == InputActionEventType.ButtonJustPressed) && (
                    actionId == (int)GameActions.UIConfirm
                 || actionId == (int)GameActions.UISubmit
                 || actionId == (int)GameActions.ButtonBack
                 || actionId == (int)GameActions.MenuBack
                 || actionId == (int)GameActions.MenuSort
                    )) gUIContext.gUIBaseEntity.ReplaceUIInput (9999999, UIInputActions.Submit);
                
                if ((inputType == InputActionEventType.ButtonLongPressed) && (
                    actionId == (int)GameActions.GlobalDirectionLeft
                 || actionId == (int)GameActions.GlobalDirectionDown
                    )) gUIContext.gUIBaseEntity.ReplaceUIInput (9999999, UIInputActions.Left);

                inputActionEntity.Destroy();

                
            }

            else
            {
                if (inputType == InputActionEventType.ButtonJustPressed)
                {
                    switch (actionId)
                    {
                        case (int)GameActions.ButtonInventory:
                            gUIContext.gUIBase.value.ToggleInventory(InventoryTabType.Options);
                            inputReset = true;
                            break;
                        case (int)GameActions.ButtonMap:
                            gUIContext.gUIBase.value.ToggleInventory(InventoryTabType.Map);
                            inputReset = true;
                            break;

                        case (int)GameActions.Attack:
                            gameContext.GetEntityWithPlayerId(inputActionEntity.inputPlayerId.value).ReplaceInteractCommand(Time.time);
                            inputReset = true;
                            break;
                    }


                    if (inputReset)
                    {
                        break;
                    }
                }

                foreach (var entity in entities)
                {
                    if (entity.playerId.value == inputActionEntity.inputPlayerId.value)
                    {
                        Vector2 direction = entity.facing.value;
                        Player player = ReInput.players.GetPlayer(entity.playerId.value);
                        Vector2 moveDirection = player.GetAxis2D((int)GameActions.GlobalMoveHorizontal, (int)GameActions.GlobalMoveVertical);
                        if (!Mathf.Approximately(moveDirection.x, 0f) || !Mathf.Approximately(moveDirection.y, 0f))
                        {
                            direction = moveDirection.normalized;
                        }

                        if (inputType == InputActionEventType.ButtonJustPressed)
                        {
                            switch (actionId)
                            {
                                case (int)GameActions.Attack:
                                case (int)GameActions.Spell1:
                                case (int)GameActions.Spell2:
                                case (int)GameActions.Spell3:
                                case (int)GameActions.Spell4:
                                case (int)GameActions.Wheel:
                                case (int)GameActions.UIConfirm:
                                case (int)GameActions.UISubmit:
                                case (int)GameActions.ButtonBack:
                                case (int)GameActions.ButtonInventory:
                                case (int)GameActions.ButtonMap:
                                case (int)GameActions.MenuBack:
                                case (int)GameActions.MenuSort:
                                case (int)GameActions.SelectCat:
                                case (int)GameActions.SelectDog:
                                case (int)GameActions.SelectPlayer:
                                case (int)GameActions.ActivateA:
                                case (int)GameActions.Consignment:
                                case (int)GameActions.QuickMenu:
                                    break;
#if !UNITY_EDITOR
                                default:
                                    continue;
#endif
                            }
                        }
                        else if (inputType == InputActionEventType.ButtonLongPressed)
                        {
                            switch (actionId)
                            {
                                case (int)GameActions.Attack:
                                    if (gameStateContext.isMewGame && gameStateContext.mewGameFlags.value.HasFlag(MewGameFlags.PurreMagic))
                                        break;

                                    GameEntity playerEntity = gameContext.GetEntityWithPlayerId(entity.playerId.value);
                                    float attackSpeedMultiplier = Formula.GetAttackSpeedMultiplier(playerEntity.stats.attackSpeed.Value, playerEntity.stats.increasedAttackSpeed.Value);

                                    float attackDelayTime = 0.25f/attackSpeedMultiplier;

                                    entity.ReplaceAttackCommand(direction, Time.time + attackDelayTime);
                                    break;
                                case (int)GameActions.Dash:
                                    entity.ReplaceRollCommand(direction, entity.stats.rollDistance.Value, Time.time + 0.25f);
                                    break;
                                case (int)GameActions.Spell1:
                                    Contexts.sharedInstance.combat.CreatePlayerSpellCommand(entity, 0);
                                    break;

                                case (int)GameActions.Spell2:
                                    Contexts.sharedInstance.combat.CreatePlayerSpellCommand(entity, 1);
                                    break;

                                    case (int)GameActions.Spell3:
                                    Contexts.sharedInstance.combat.CreatePlayerSpellCommand(entity, 2);
                                    break;

                                case (int)GameActions.Spell4:
                                    Contexts.sharedInstance.combat.CreatePlayerSpellCommand(entity, 3);
                                    break;
                                case (int)GameActions.Swap:
                                    entity.ReplaceSwapPlayerCommand(frameworkContext.timeService.value.time + 0.25f);
                                    break;
                                case (int)GameActions.UIConfirm:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Cancel);
                                    break;
                                case (int)GameActions.UISubmit:
                                case (int)GameActions.ButtonBack:
                                case (int)GameActions.MenuBack:
                                case (int)GameActions.QuickMenu:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Submit);
                                    break;
                                case (int)GameActions.GlobalDirectionRight:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Right);
                                    break;
                                case (int)GameActions.GlobalDirectionUp:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Up);
                                    break;
                                case (int)GameActions.GlobalDirection6:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.BottomLeft);
                                    break;
                                case (int)GameActions.GlobalDirection9:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.BottomRight);
                                    break;
                                case (int)GameActions.GlobalDirection7:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.TopLeft);
                                    break;
                                case (int)GameActions.GlobalDirection8:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.TopRight);
                                    break;
                                case (int)GameActions.ActivateSpell1:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Spell1);
                                    break;
                                case (int)GameActions.ActivateSpell2:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Spell2);
                                    break;
                                case (int)GameActions.ActivateSpell3:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Spell3);
                                    break;
                                case (int)GameActions.ActivateSpell4:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Spell4);
                                    break;
                                case (int)GameActions.ButtonSwap:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Swap);
                                    break;
                                case (int)GameActions.MenuSort:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Sort);
                                    break;
                                case (int)GameActions.ButtonInventory:
                                case (int)GameActions.ButtonMap:
                                case (int)GameActions.ActivateA:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.Exit);
                                    break;
#if !UNITY_EDITOR
                                default:
                                    continue;
#endif
                            }
                        }
                        else if (inputType == InputActionEventType.ButtonStillPressed)
                        {
                            switch (actionId)
                            {
                                case (int)GameActions.GlobalDirectionLeft:
                                    gUIContext.gUIBaseEntity.ReplaceUIInput(entity.playerId.value, UIInputActions.BottomLeft);
                                    break;
#if !UNITY_EDITOR
                                default:
                                    continue;
#endif
                            }
                        }
                        
                        if (gameStateContext.gameMode.value == GameMode.TwoPlayer && inputType == InputActionEventType.ButtonJustReleased)
                        {
                            if (actionId == (int)GameActions.Swap && entity.hasSwapPlayerCommand)
                            {
                                entity.RemoveSwapPlayerCommand();
                            }
                        }
                    }
                }

                inputActionEntity.Destroy();
            }
        }

        if (inputReset)
        {
            inputActions.GetEntities(inputActionsList);

            foreach (var inputActionEntity in inputActionsList)
            {
                inputActionEntity.Destroy();
            }
        }
    }
}
