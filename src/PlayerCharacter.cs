/// <summary>
/// Which hero an entity is.
/// </summary>
public enum PlayerCharacter {
    Cat,
    Dog,
}
