/*
 * Resolves names under a folder in Unity's persistent data path and reads, deletes and checks for
 * files there. File bytes become objects through either the injected serializer or Unity's
 * JsonUtility. Serialize and JsonSerialize both hand their bytes to Write.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
	public sealed class XboxFileSystem : BaseFileSystem, IFileSystem
	{
		#region Fields
		private static readonly string TempExtensionFormat = "{0}.tmp";
		private static readonly string BackupExtensionFormat = "{0}.bak";

		private static string _rootDirPath;
		private StringBuilder stringBuilder;
		#endregion

		#region CONSTRUCTORS
		public XboxFileSystem(ISerializer serializer) : base(serializer)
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
				throw new ArgumentException("path cannot be null or empty!");
			}

			return System.IO.Path.Combine(_rootDirPath, path);
		}

		public bool Initialize(string rootDirName)
		{
			// Only the root path is set; the directory itself is not created here.
			_rootDirPath = System.IO.Path.Combine(Application.persistentDataPath, rootDirName);
			return true;
		}

		public byte[] Read(string path)
		{
			path = GetFilePath(path);

			// File.ReadAllBytes throws FileNotFoundException for a missing name, so callers check
			// Exists first.
			return File.ReadAllBytes(path);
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
			// Deleting a name with no file does nothing.
			path = GetFilePath(path);

			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}

		public bool Exists(string path)
		{
			path = GetFilePath(path);

			return File.Exists(path);
		}
		#endregion

		public void JsonSerialize(string path, object obj)
		{
			Write(path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj)));
		}

		public T JsonDeserialize<T>(string path)
		{
			var bytes = Read(path);
			// The bytes are decoded as UTF-8 JSON text before JsonUtility builds the object.
			return JsonUtility.FromJson<T>(Encoding.UTF8.GetString(bytes));
		}
	}
}
