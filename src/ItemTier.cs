/// <summary>
/// Rarity tier of equipment.
/// </summary>
public enum ItemTier {
    Common,
    Special,
    Legendary,
}
