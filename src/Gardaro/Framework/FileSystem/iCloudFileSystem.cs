/*
 * Combines two stores: CloudKitFileSystem, which keeps files under Unity's temporary cache path,
 * and the cloud key-value store. Reads and existence checks try the file store first and fall back
 * to the key-value store. Write puts data in the file store and then removes any key-value copy,
 * so entries move from the key-value store into files as they are rewritten. Delete clears both
 * stores.
 */
using System;
using System.IO;

namespace Gardaro.Framework.FileSystem
{
	public sealed class iCloudFileSystem : BaseFileSystem, IFileSystem
	{
		#region Variables
        NSUbiquitousKeyValueStoreFileSystem kvs;
        CloudKitFileSystem ckfs;
		private static string _rootDirPath;
		#endregion

		#region Constructors
		public iCloudFileSystem(ISerializer serializer) : base(serializer)
        {
            kvs = new NSUbiquitousKeyValueStoreFileSystem(serializer);
            ckfs = new CloudKitFileSystem(serializer);
        }
		#endregion

		#region IFileSystem
		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		public string GetFilePath(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}

			return Path.Combine(_rootDirPath, path);
		}

		public bool Initialize(string rootDirName)
		{
			// With an empty root, each name resolves to itself here, and each inner store then
			// applies its own root.
			_rootDirPath = "";

			kvs.Initialize(_rootDirPath);
			// CloudKitFileSystem's root becomes the cache path itself, because the folder name
			// passed in is empty.
			ckfs.Initialize(_rootDirPath);

			return true;
		}

		public byte[] Read(string path) 
        {
            path = GetFilePath (path);

            // A file copy wins over a key-value copy with the same name.
            if (ckfs.Exists (path)) {
                return ckfs.Read (path);
            } else {
                // Get the data from kvs
                return kvs.Read (path);
            }
        }


		public T Deserialize<T>(string path) 
        {
            // Passes the raw name without calling GetFilePath, which matches Read only because the
            // root is empty.
            if (ckfs.Exists (path)) {
                return ckfs.Deserialize<T> (path);
            } else {
                return kvs.Deserialize<T> (path);
            }
        }


		public void Write(string path, byte[] bytes) 
        {
            path = GetFilePath (path);

            // write to local icloud
            ckfs.Write (path, bytes);

            // check if kvs has the data, if yes, remove it
            if (kvs.Exists (path)) {
                kvs.Delete (path);
            }
        }


		public void Serialize(string path, object obj)
		{
            ckfs.Serialize (path, obj);
		}


		public void Delete(string path) 
        {
			path = GetFilePath(path);

            // delete from ckfs
            ckfs.Delete (path);

            // delete from kvs, which will do nothing if the data doesn't exist in the store
            kvs.Delete (path);
		}


		public bool Exists(string path) 
        {
			path = GetFilePath(path);

            bool exists = ckfs.Exists (path);

            if (!exists) {
                // check backup on kvs
                exists = kvs.Exists (path);
            }

            return exists;
        }


        public bool IsReachable()
        {
            return false;
        }
		#endregion
	}
}
