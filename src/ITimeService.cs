/// <summary>
/// Frame time for the systems; Execute takes the values for the frame.
/// </summary>
public interface ITimeService
{
    float time { get; }
    float deltaTime { get; }
    float fixedDeltaTime { get; }
    void Initialize();
    void Execute();
}
