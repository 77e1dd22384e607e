using System.Collections.Generic;
using Entitas;
using Rewired;

/// <summary>
/// Keeps the Rewired map categories in step with the input mode: the "World" maps are on only in
/// World mode, and the "UI" maps in every other mode.
/// </summary>
public sealed class UpdateInputStateSystem : ReactiveSystem<InputEntity>
{
    public UpdateInputStateSystem(Contexts contexts) : base(contexts.input)
    {
    }

    protected override void Execute(List<InputEntity> entities)
    {
        // Only the latest mode matters when it changed more than once.
        var state = entities[entities.Count - 1].inputState.value;
        bool world = state == InputState.World;

        foreach (var player in ReInput.players.GetPlayers(false))
        {
            player.controllers.maps.SetMapsEnabled(world, "World");
            player.controllers.maps.SetMapsEnabled(!world, "UI");
        }
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.hasInputState;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.InputState);
    }
}
