/*
 * Binds the shared base surrogate to KeyDatabase.Instance for KeyID values.
 */
using CatQuest.Data;

public class KeyIDSerializationSurrogate : BaseSerializationSurrogate<KeyDatabase, KeyID> {
    protected override KeyDatabase Instance { get { return KeyDatabase.Instance; } }
}
