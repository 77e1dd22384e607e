/// <summary>
/// Quest marker shown above an NPC or object.
/// </summary>
public enum MetaIconType {
    New,
    InProgress,
    BookKeeper,
    MainQuest,
    MainQuestAvailable,
    SideQuest,
    SideQuestAvailable,
}
