namespace CatQuest.Data
{
    /// <summary>
    /// Identity of a key or unlock; obtained keys are kept per save.
    /// </summary>
    public class KeyID : BaseDatabaseEntry
    {
    }
}
