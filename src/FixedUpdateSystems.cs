/// <summary>
/// Feature whose only child is PhysicsSystems. GameSystems.FixedUpdate runs it.
/// </summary>
public sealed class FixedUpdateSystems : Feature
{
    public FixedUpdateSystems(Contexts contexts)
    {
        Add(new PhysicsSystems(contexts));
    }
}
