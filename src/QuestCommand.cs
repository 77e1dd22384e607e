/// <summary>
/// Quest lifecycle command.
/// </summary>
public enum QuestCommand {
    Start,
    Abandon,
    Complete,
}
