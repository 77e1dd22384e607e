using System;
using System.IO;
using System.Text;

namespace Gardaro.Framework.FileSystem
{
	public sealed class AndroidFileSystem : BaseFileSystem, IFileSystem
	{
		#region Fields
		private static readonly string TempExtensionFormat = "{0}.tmp";
		private static readonly string BackupExtensionFormat = "{0}.bak";

		/// <summary>
		/// Static, so every instance shares the root set by the most recent Initialize call.
		/// </summary>
		private static string _rootDirPath;

		private StringBuilder _sb;
		#endregion

		#region CONSTRUCTORS
		public AndroidFileSystem(ISerializer serializer) : base(serializer)
		{
			// The builder is reused for the temp and backup names, so one instance must not write
			// from two threads at once.
			_sb = new StringBuilder(255);
		}
		#endregion

		#region IFileSystem
		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		/// <summary>
		/// Relative paths are joined under the root. If path is absolute, Path.Combine returns it
		/// unchanged.
		/// </summary>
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
			_rootDirPath = System.IO.Path.Combine(GetPersistentDataPath(), rootDirName);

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
			using (var ms = new MemoryStream(Read(path)))
			{
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string path, byte[] bytes)
		{
			path = GetFilePath(path);
			// Creates any subfolders named in path, so callers can write into nested paths without
			// preparing directories.
			Directory.CreateDirectory(Path.GetDirectoryName(path));

			// if provided path doesn't exist, simply call System.IO.File.WriteAllBytes()
			if (!System.IO.File.Exists(path))
			{
				// The first write has no original to replace, and File.Replace requires the
				// destination to exist.
				System.IO.File.WriteAllBytes(path, bytes);
				return;
			}

			// else we need to make sure File.Replace() doesn't crash by creating two file necessary arguments.
			_sb.Length = 0;
			// Example: save.dat is written to save.dat.tmp, and Replace then moves the old
			// save.dat to save.dat.bak.
			string tempPath = _sb.AppendFormat(TempExtensionFormat, path).ToString();

			// A second file for a backup.
			_sb.Length = 0;
			string backupPath = _sb.AppendFormat(BackupExtensionFormat, path).ToString();

			// Write the contents. If an exception is thrown in this phase there is no risk for data loss.
			System.IO.File.WriteAllBytes(tempPath, bytes);

			// Now replace the original files. (If there was an error it throws an exception.) Syntax: File.Replace(source, replaced, backup)
			System.IO.File.Replace(tempPath, path, backupPath);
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

		#region NON-PUBLIC METHODS
		private string GetPersistentDataPath()
		{
			return null;
		}
		#endregion
	}
}
