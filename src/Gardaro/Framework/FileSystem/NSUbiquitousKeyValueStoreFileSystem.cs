/*
 * Keeps each entry as a string value in the cloud key-value store reached through
 * NativePluginsRegistry.CloudServices, so nothing is written to disk. Write compresses the bytes
 * with GZip and encodes them as Base64 before storing them, and Read undoes this in the opposite
 * order, decoding and then decompressing. Initialize must run before any other call. It sets the
 * root to an empty string, so Path.Combine returns each name unchanged as its key; before that the
 * root is null and Path.Combine throws. Write and Delete each ask the store to synchronise right
 * after changing it.
 */
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
	public sealed class NSUbiquitousKeyValueStoreFileSystem : BaseFileSystem, IFileSystem
	{
		#region Variables
		/// <summary>
		/// Static, so all instances of this class share the one root.
		/// </summary>
		private static string _rootDirPath;
		#endregion

		#region Constructors
		public NSUbiquitousKeyValueStoreFileSystem(ISerializer serializer) : base(serializer) {}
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
			_rootDirPath = "";

			NativePluginsRegistry.CloudServices.Initialise();
			NativePluginsRegistry.CloudServices.Synchronise ();

			return true;
		}

		public byte[] Read(string path)
		{
			// Retrieve its Key
			path = GetFilePath(path);

			// Retrieve the data from cloud
			return SerializationUtils.GZipDecompress (Convert.FromBase64String(NativePluginsRegistry.CloudServices.GetString(path)));
		}

		public T Deserialize<T>(string path)
		{
			using (var ms = new MemoryStream(Read(path)))
			{
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string path, byte[] bytes)
		{
			path = GetFilePath(path);

			string data = Convert.ToBase64String(SerializationUtils.GZipCompress(bytes));
			NativePluginsRegistry.CloudServices.SetString(path, data);
			// Manually stating the file cloud file synchronisation attempts to mitigate delay in sychronisation
			NativePluginsRegistry.CloudServices.Synchronise ();
		}

		public void Serialize(string path, object obj)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				serializer.Serialize(ms, obj);

				Write(path, ms.ToArray());
			}
		}


		public void Delete(string path) 
		{
			path = GetFilePath(path);
			NativePluginsRegistry.CloudServices.RemoveKey(path);
			NativePluginsRegistry.CloudServices.Synchronise();
		}


		public bool Exists(string path) 
		{
			path = GetFilePath(path);
			// An absent key and an empty stored string both count as missing.
			return !string.IsNullOrEmpty(NativePluginsRegistry.CloudServices.GetString(path));
		}
		#endregion

	}
}
