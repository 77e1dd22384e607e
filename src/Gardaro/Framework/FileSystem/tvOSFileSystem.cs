/*
 * Keeps each entry in Unity's PlayerPrefs as a Base64 string, under a key built from a "tvOS:"
 * prefix and the name. Base64 lets arbitrary bytes survive a string store. Write and Delete save
 * PlayerPrefs straight away.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
	public sealed class tvOSFileSystem : BaseFileSystem, IFileSystem
	{
		#region Fields
		private static string _rootDirPath;
		#endregion

		#region CONSTRUCTORS
		public tvOSFileSystem(ISerializer serializer) : base(serializer)
		{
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
				throw new ArgumentException("path cannot be null or empty!");
			}

			return System.IO.Path.Combine(_rootDirPath, path);
		}

		public bool Initialize(string rootDirName)
		{
			// With the '/' separator, "save" gives a root of "tvOS:/save", and GetFilePath appends
			// names below it.
			_rootDirPath = System.IO.Path.Combine("tvOS:", rootDirName);
			return true;
		}

		public byte[] Read(string path)
		{
			path = GetFilePath(path);

			// A missing key returns null, and Convert.FromBase64String throws
			// ArgumentNullException on it, so check Exists first.
			return Convert.FromBase64String(PlayerPrefs.GetString(path, null));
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

			string base64Data = Convert.ToBase64String(bytes);
			PlayerPrefs.SetString(path, base64Data);
			PlayerPrefs.Save();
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

			// Save runs only when a key was actually removed.
			if (PlayerPrefs.HasKey(path))
			{
				PlayerPrefs.DeleteKey(path);
				PlayerPrefs.Save();
			}
		}

		public bool Exists(string path)
		{
			path = GetFilePath(path);
			return PlayerPrefs.HasKey(path);
		}
		#endregion
	}
}
