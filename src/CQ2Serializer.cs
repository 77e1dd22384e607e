/// <summary>
/// Turns save objects into bytes and back through one BinaryFormatter built in the constructor. Its
/// surrogate selector sends Unity vectors and several game data reference types to their own
/// surrogates instead of default field-by-field serialization. Serialize and Deserialize share that
/// formatter, so both directions use the same surrogates and context. A stream written here reads
/// back correctly only through a formatter set up the same way.
/// </summary>
public class CQ2Serializer : Gardaro.Framework.FileSystem.ISerializer {
    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter;

    public CQ2Serializer() {
        // Surrogates are looked up by type together with this context, which is why the formatter
        // below is given the same instance.
        var ctxt = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All);
        var surrogateSelector = new System.Runtime.Serialization.SurrogateSelector();
        surrogateSelector.AddSurrogate(typeof(UnityEngine.Vector3), ctxt, new Vector3SerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(CatQuest.Data.TriggerID), ctxt, new TriggerIDSerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(CatQuest.Data.EquipmentItemData), ctxt, new EquipmentItemDataSerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(CatQuest.Data.QuestID), ctxt, new QuestIDSerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(CatQuest.Data.SpellData), ctxt, new SpellDataEntrySerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(CatQuest.Data.KeyID), ctxt, new KeyIDSerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(CatQuest.Data.PortalID), ctxt, new PortalIDSerializationSurrogate());
        binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter() {
            SurrogateSelector = surrogateSelector,
            Context = ctxt
        };
    }

    public void Serialize(System.IO.Stream stream, System.Object obj) {
        binaryFormatter.Serialize(stream, obj);
    }

    public T Deserialize<T>(System.IO.Stream stream) {
        // The cast throws InvalidCastException when the stream's root object is not a T.
        return (T)binaryFormatter.Deserialize(stream);
    }
}
