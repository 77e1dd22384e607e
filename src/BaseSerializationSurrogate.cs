/*
 * Serializes a database entry as nothing but its Guid. On deserialization it replaces the incoming
 * object with whatever the subclass's Instance database returns for that key.
 */
using CatQuest.Data;
using System.Runtime.Serialization;

public abstract class BaseSerializationSurrogate<Database, DatabaseEntry> : ISerializationSurrogate where Database : BaseDatabase<Database, DatabaseEntry> where DatabaseEntry : BaseDatabaseEntry
{
    protected abstract Database Instance { get; }

    public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
    {
        DatabaseEntry e = (DatabaseEntry)obj;
        info.AddValue("Guid", e.Guid);
    }

    public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        string key = (string)info.GetValue("Guid", typeof(string));
        // The object the formatter built is thrown away. The returned entry is what the caller
        // receives.
        obj = Instance.GetEntry(key);
        return obj;
    }
}
