/// <summary>
/// Ticked once a frame by Bootstrap through DoUpdate.
/// </summary>
public interface IUpdateable
{
    void DoUpdate();
}
