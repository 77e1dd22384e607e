/// <summary>
/// Per-frame system tree. Entitas features run their children in the order added, so game state and
/// logic run first, then view systems and events, and the cleanup features run last, after every
/// other system in the frame.
/// </summary>
public sealed class UpdateSystems : Feature
{
    public UpdateSystems(Contexts contexts)
    {
        //========== Logic
        Add(new GameStateSystems(contexts));
        Add(new LogicSystems(contexts));

        //========== View
        Add(new ViewSystems(contexts));
        Add(new ViewLogicSystems(contexts));
        Add(new EventSystems(contexts));
        
        //========== Cleanup
        Add(new GameCleanupSystems(contexts));
        Add(new CombatCleanupSystems(contexts));
        Add(new GameStateCleanupSystems(contexts));
        
        Add(new MultiCleanupSystem(contexts));
    }
}

/// <summary>
/// Groups four view-logic features, which run in the order added.
/// </summary>
public class ViewLogicSystems : Feature
{
    public ViewLogicSystems(Contexts contexts)
    {
        Add(new ProjectileViewLogicSystems(contexts));
        Add(new AIViewLogicSystems(contexts));
        Add(new CatnapViewSystem(contexts));
        Add(new SavingViewSystem(contexts));
    }
}
