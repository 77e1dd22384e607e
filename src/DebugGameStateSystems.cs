/// <summary>
/// An empty Entitas feature whose constructor registers no systems.
/// </summary>
public class DebugGameStateSystems : Feature
{
    public DebugGameStateSystems(Contexts contexts) : base()
    {
    }
}
