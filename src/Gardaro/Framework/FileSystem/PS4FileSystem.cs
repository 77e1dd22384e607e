/*
 * Keeps each entry in Unity's PlayerPrefs instead of in files, keyed by the name with underscores
 * turned into hyphens. Write turns the bytes into a UTF-8 string, stores it and saves PlayerPrefs
 * at once, and Read turns the stored string back into UTF-8 bytes. The root is set to an empty
 * string and is never used when building keys.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Gardaro.Framework.FileSystem 
{
	public sealed class PS4FileSystem : BaseFileSystem, IFileSystem
	{
		#region Fields
		private static string _rootDirPath;
		private StringBuilder stringBuilder;
		#endregion

		#region CONSTRUCTORS
		public PS4FileSystem(ISerializer serializer) : base(serializer)
		{
			stringBuilder = new StringBuilder(255);
		}
		#endregion

		#region IFileSystem
		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		public string GetFilePath(string path)
		{
			if (String.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}

			// Convert path to UDSCCL_NextGen String Format ([a-zA-Z0-9_-]) based.
			path = path.Replace( '_', '-');
			// For example, "save_slot_1" becomes the key "save-slot-1"; all other characters pass
			// through unchanged.
			return path;
		}

		public bool Initialize(string rootDirName)
		{
			// Leave rootDir empty, doesn't persist save data with a rootDir
			_rootDirPath = "";
			return true;
		}

		public byte[] Read(string path)
		{
			// Retrieve its key
			path = GetFilePath(path);

			// A missing key returns the null default, and Encoding.GetBytes throws
			// ArgumentNullException on null, so check Exists first.
			return System.Text.Encoding.UTF8.GetBytes(PlayerPrefs.GetString(path, null));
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

			// Writes the file with the given key
			PlayerPrefs.SetString(path, System.Text.Encoding.UTF8.GetString(bytes));
			PlayerPrefs.Save ();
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
		}

		public bool Exists(string path)
		{
			path = GetFilePath(path);
			return PlayerPrefs.HasKey (path);
		}
		#endregion
	}
}
