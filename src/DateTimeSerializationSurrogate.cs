/*
 * Serialization surrogate for DateTime that only logs each call. When writing, it adds nothing to
 * the SerializationInfo; when reading, it returns the object unchanged.
 */
using System.Runtime.Serialization;

public class DateTimeSerializationSurrogate : ISerializationSurrogate {
    public void GetObjectData(System.Object obj, SerializationInfo info, StreamingContext context) {
        UnityEngine.Debug.Log("DateTime GetObjectData");
    }

    public System.Object SetObjectData(System.Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector) {
        UnityEngine.Debug.Log("DateTime SetObjectData");
        return obj;
    }
}
