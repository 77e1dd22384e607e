/*
 * Meets IFileSystem while storing nothing. Write, Serialize and Delete return without acting,
 * Exists always reports false, and Initialize returns true without setting the root. Read and
 * Deserialize still read from disk through File.ReadAllBytes.
 */
using System;
using AOT;
using System.IO;

namespace Gardaro.Framework.FileSystem
{
	public sealed class NoOpFileSystem : BaseFileSystem, IFileSystem
	{
		#region Variables
		private static string _rootDirPath;
		#endregion

		#region Constructors
		public NoOpFileSystem(ISerializer serializer) : base(serializer){}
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
		}

		public void Serialize(string path, object obj)
		{
		}

		public void Delete(string path) 
		{
		}


		public bool Exists(string path) 
		{
			return false;
		}
		#endregion
	}
}
