/*
 * Every frame, calls Execute on the view controller of each active unit that has one, skipping
 * controllers whose model is not set.
 */
using Entitas;

public sealed class UpdateUnitViewControllerSystem : IExecuteSystem
{
    public UpdateUnitViewControllerSystem(Contexts contexts)
    {
        units = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController,
                                                         GameMatcher.Active));
    }

    public void Execute()
    {
        foreach (var e in units)
        {
            var unitViewController = e.unitViewController.value;

            if (unitViewController.model == null)
                continue;

            // The controller runs its own per-frame update after its animator parameters were set
            // earlier in the feature.
            unitViewController.Execute();
        }
    }

    private readonly IGroup<GameEntity> units;
}
