/*
 * Declares a file store set up by Initialize with a root directory name: path lookup, byte reads
 * and writes, object serialization, deletion and existence checks.
 */
namespace Gardaro.Framework.FileSystem
{
    public interface IFileSystem
    {
        string GetRootDirectoryPath();

        string GetFilePath(string path);

        bool Initialize(string rootDirName);

        byte[] Read(string path);

        void Write(string path, byte[] bytes);

        T Deserialize<T>(string path);

        void Serialize(string path, object obj);

        void Delete(string path);

        bool Exists(string path);
    }
}
