/// <summary>
/// Extension methods for the Input Context.
/// </summary>
public static class InputContextExtensions
{
    /// <summary>
    /// Pairs an input action id with the id of the player it belongs to.
    /// </summary>
    public static InputEntity CreateInputAction(this InputContext context, int playerId, int actionId)
    {
        var entity = context.CreateEntity();
        entity.AddInputPlayerId(playerId);
        entity.AddInputAction(actionId);
        return entity;
    }

    public static InputEntity CreateInputStateCommand(this InputContext context, InputStateCommand inputStateCommand, InputState inputState)
    {
        var entity = context.CreateEntity();
        entity.AddInputStateCommand(inputStateCommand, inputState);
        return entity;
    }

    /// <summary>
    /// Each unique component is removed only if present, since removing an absent one throws in
    /// Entitas; with neither set, nothing happens.
    /// </summary>
    public static void ClearTouchInput(this InputContext context)
    {
        if (context.hasInputMoveTarget)
        {
            context.RemoveInputMoveTarget();
        }
        if (context.hasInputSelectedGameEntity)
        {
            context.RemoveInputSelectedGameEntity();
        }
    }

    /// <summary>
    /// Replace works whether or not the Cursor component already exists.
    /// </summary>
    public static void ShowCursor(this InputContext context)
    {
        context.ReplaceCursor(true);
    }

    public static void HideCursor(this InputContext context)
    {
        context.ReplaceCursor(false);
    }
}
