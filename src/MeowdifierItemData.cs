using UnityEngine;

/// <summary>
/// One Mew Game modifier as the modifier screens show it.
/// </summary>
public class MeowdifierItemData : BaseDatabaseEntry
{
    public MewGameFlags modType;
    public Sprite icon;
    public Color themeColor;
    public string modNameTerm;
    public string modDescTerm;
}
