/// <summary>
/// The TimerComplete API shared by the entity types of every context that holds
/// TimerCompleteComponent.
/// </summary>
public interface ITimerCompleteEntity {

    bool isTimerComplete { get; set; }
}
