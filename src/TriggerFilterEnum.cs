/// <summary>
/// What may activate a trigger.
/// </summary>
public enum TriggerFilterEnum {
    None,
    Player,
    NPC,
    Monster,
    Unit,
}
