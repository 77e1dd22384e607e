/// <summary>
/// Serializable record of a learned spell's level, previous level and data; cooldown is excluded
/// from serialization.
/// </summary>
[System.Serializable]
public class SpellAttained
{
    public int level;
    public int prevLevel = 1;
    public CatQuest.Data.SpellData data;
    [System.NonSerialized] public float cooldown;
}
