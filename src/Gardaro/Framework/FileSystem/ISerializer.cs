using System.IO;

namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// Turns save objects into bytes on a stream and back, for the file systems.
    /// </summary>
    public interface ISerializer
    {
        void Serialize(Stream stream, object obj);

        T Deserialize<T>(Stream stream);
    }
}
