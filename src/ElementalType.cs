/// <summary>
/// Element of an attack, spell or unit; resistances and damage colours are looked up by it.
/// </summary>
public enum ElementalType {
    Physical,
    Fire,
    Ice,
    Lightning,
    Arcane,
    Royal,
    Green,
}
