/// <summary>
/// Feature whose only child is the behaviour tree systems.
/// </summary>
public class UnitViewLogicSystems : Feature
{
    public UnitViewLogicSystems(Contexts contexts) : base()
    {
        Add(new BehaviourTreeSystems(contexts));
    }
}
