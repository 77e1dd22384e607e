/*
 * Maps names to paths under a root on the "sd" mount and passes file contents through the injected
 * serializer in Serialize and Deserialize.
 */
using System;
using System.IO;

namespace Gardaro.Framework.FileSystem
{
	public sealed class NXFileSystem : BaseFileSystem, IFileSystem
	{
		#region Variables
		private static readonly string mount = "sd";
		private static readonly string demoMount = "demo";

		/// <summary>
		/// Instance field, so each NXFileSystem keeps its own root, and only Initialize sets it.
		/// </summary>
		private string rootDirPath;
		#endregion

		#region Properties
		public bool IsInitialized
		{
			get; private set;
		}
		#endregion

		#region Constructors
		public NXFileSystem(ISerializer serializer) : base(serializer) {}
		#endregion

		#region IFileSystem
		public string GetRootDirectoryPath()
		{
			return rootDirPath;
		}

		public string GetFilePath(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}

			// Until Initialize runs, rootDirPath is null and Path.Combine throws
			// ArgumentNullException.
			return Path.Combine(rootDirPath, path);
		}

		public bool Initialize(string rootDirName)
		{
			// A root name of "save" gives "sd:/save". Only the path string is built here; no
			// directory is created.
			rootDirPath = string.Format("{0}:/{1}", mount, rootDirName);

			return true;
		}

		public byte[] Read(string path)
		{
			path = GetFilePath(path);

			return ReadFromPath(path);
		}

		public T Deserialize<T>(string path)
		{
			// Read's bytes are wrapped in a MemoryStream that is disposed once the serializer
			// returns.
			using (var ms = new MemoryStream(Read(path)))
			{
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string path, byte[] bytes)
		{
			path = GetFilePath(path);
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

			return ExistsAtPath(path);
		}
		#endregion

		#region NON-PUBLIC METHODS
		private void CreateDirectoryRecursively(string path)
		{
			var parts = path.Split(new char[] { '/' });
		}

		private void CopyFromDemo(string rootDirName)
		{
		}

		private byte[] ReadFromPath(string path)
		{
			return null;
		}

		private bool ExistsAtPath(string path)
		{
			return true;
		}
		#endregion
	}
}
