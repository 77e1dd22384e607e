using Entitas;
using Rewired;
using UnityEngine;

/// <summary>
/// Turns the Rewired players' button events into input action entities (player id, action id and
/// the event data) and copies each player's move axes into that player's axis entity.
/// </summary>
public sealed class RewiredEmitInputSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
{
    readonly InputContext inputContext;
    readonly IGroup<InputEntity> inputAxes;
    readonly System.Action<InputActionEventData> onInputAction;

    public RewiredEmitInputSystem(Contexts contexts)
    {
        inputContext = contexts.input;
        inputAxes = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.InputAxis, InputMatcher.InputPlayerId));
        onInputAction = OnInputAction;
    }

    public void Initialize()
    {
        foreach (var player in ReInput.players.GetPlayers(false))
        {
            player.AddInputEventDelegate(onInputAction, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed);
            player.AddInputEventDelegate(onInputAction, UpdateLoopType.Update, InputActionEventType.ButtonLongPressed);
            player.AddInputEventDelegate(onInputAction, UpdateLoopType.Update, InputActionEventType.ButtonStillPressed);
            player.AddInputEventDelegate(onInputAction, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased);
        }
    }

    public void Execute()
    {
        foreach (var e in inputAxes)
        {
            var player = ReInput.players.GetPlayer(e.inputPlayerId.value);
            if (player == null)
            {
                continue;
            }

            Vector2 axis = player.GetAxis2D((int)GameActions.GlobalMoveHorizontal, (int)GameActions.GlobalMoveVertical);
            // Replaced only on change, so axis listeners see changes and not every frame.
            if (axis.x != e.inputAxis.x || axis.y != e.inputAxis.y)
            {
                e.ReplaceInputAxis(axis.x, axis.y);
            }
        }
    }

    public void TearDown()
    {
        foreach (var player in ReInput.players.GetPlayers(false))
        {
            player.RemoveInputEventDelegate(onInputAction);
        }
    }

    void OnInputAction(InputActionEventData data)
    {
        var e = inputContext.CreateInputAction(data.playerId, data.actionId);
        e.AddInputActionData(data);
    }
}
