/*
 * Stores entries as files under a folder in the user's Documents directory and keeps a backup copy
 * when a file is overwritten. Write writes a new file directly. For an existing file it writes a
 * .tmp sibling and swaps it in with File.Replace, which leaves the previous contents in a .bak
 * sibling. When deserializing the main file throws, Deserialize falls back to that .bak copy.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
	public sealed class StandaloneFileSystem : BaseFileSystem, IFileSystem
	{
		#region Fields
		private static readonly string TempExtensionFormat = "{0}.tmp";
		private static readonly string BackupExtensionFormat = "{0}.bak";

		private static string _rootDirPath;
		/// <summary>
		/// Write and Deserialize reuse this builder for sibling paths, and each use clears it with
		/// Length = 0 first.
		/// </summary>
		private StringBuilder stringBuilder;
		#endregion

		#region CONSTRUCTORS
		public StandaloneFileSystem(ISerializer serializer) : base(serializer)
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
			var rootPath = string.Empty;

			rootPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

			_rootDirPath = System.IO.Path.Combine(rootPath, rootDirName);

			Directory.CreateDirectory(_rootDirPath);

			return true;
		}

		public byte[] Read(string path)
		{
			path = GetFilePath(path);

			return File.ReadAllBytes(path);
		}

		public T Deserialize<T>(string path)
		{
			// Read sits outside the try, so a missing or unreadable main file throws straight to
			// the caller and the backup is never tried.
			var data = Read(path);

			try
			{
				using (var ms = new MemoryStream(data))
				{
					return serializer.Deserialize<T>(ms);
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.ToString());
				Debug.LogWarning("StandaloneFileSystem::Deserialize caught deserialization exception! Attempt to read from backup...");

				stringBuilder.Length = 0;
				// path is already absolute here, so Documents/Game/save.dat gives
				// Documents/Game/save.dat.bak. Exists and Read resolve it again, and Path.Combine
				// returns a rooted second argument unchanged.
				string backupPath = stringBuilder.AppendFormat(BackupExtensionFormat, path).ToString();

				if (Exists(backupPath))
				{
					data = Read(backupPath);
				}
			}

			// If no backup exists, data still holds the main file's bytes and they are
			// deserialized again here.
			using (var ms = new MemoryStream(data))
			{
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string path, byte[] bytes)
		{
			path = GetFilePath(path);
			// Creates parent folders for nested names such as "slots/1.dat".
			Directory.CreateDirectory(Path.GetDirectoryName(path));

			// if provided path doesn't exist, simply call System.IO.File.WriteAllBytes()
			if (!File.Exists(path))
			{
				File.WriteAllBytes(path, bytes);
				return;
			}

			// else we need to make sure File.Replace() doesn't crash by creating two file necessary arguments.
			stringBuilder.Length = 0;
			string tempPath = stringBuilder.AppendFormat(TempExtensionFormat, path).ToString();

			// A second file for a backup.
			stringBuilder.Length = 0;
			string backupPath = stringBuilder.AppendFormat(BackupExtensionFormat, path).ToString();

			// Write the contents. If an exception is thrown in this phase there is no risk for data loss.
			File.WriteAllBytes(tempPath, bytes);

			// Now replace the original files. (If there was an error it throws an exception.) Syntax: File.Replace(source, replaced, backup)
			File.Replace(tempPath, path, backupPath);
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

		/// <summary>
		/// Uses Unity's JsonUtility instead of the injected serializer, but still goes through
		/// Write's temp-and-backup path.
		/// </summary>
		public void JsonSerialize(string path, object obj)
		{
			Write(path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj)));
		}

		public T JsonDeserialize<T>(string path)
		{
			var bytes = Read(path);
			return JsonUtility.FromJson<T>(Encoding.UTF8.GetString(bytes));
		}

		public void Copy(string srcPath, string dstPath, bool overwrite)
		{
			srcPath = GetFilePath(srcPath);
			dstPath = GetFilePath(dstPath);

			// Both names are resolved under the root. When overwrite is false, File.Copy throws if
			// the destination already exists.
			File.Copy(srcPath, dstPath, overwrite);
		}
	}
}
