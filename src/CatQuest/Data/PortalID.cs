namespace CatQuest.Data
{
    /// <summary>
    /// Identity of a dungeon or cave portal, used for entry/exit bookkeeping and saves.
    /// </summary>
    public class PortalID : BaseDatabaseEntry
    {
    }
}
