namespace CatQuest.Data
{
    /// <summary>
    /// Identity of a chest or checkpoint trigger, recorded in saves when collected.
    /// </summary>
    public class TriggerID : BaseDatabaseEntry
    {
    }
}
