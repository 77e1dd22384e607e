namespace CatQuest.Data
{
    /// <summary>
    /// Common type of the data databases.
    /// </summary>
    public interface IDatabase
    {
    }
}
