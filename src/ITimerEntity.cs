/// <summary>
/// The Timer API shared by the entity types of every context that holds TimerComponent.
/// </summary>
public interface ITimerEntity {

    TimerComponent timer { get; }
    bool hasTimer { get; }

    void AddTimer(float newRemainingTime, bool newUpdate);
    void ReplaceTimer(float newRemainingTime, bool newUpdate);
    void RemoveTimer();
}
