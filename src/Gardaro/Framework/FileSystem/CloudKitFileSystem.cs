using System;
using System.IO;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
	public sealed class CloudKitFileSystem : BaseFileSystem, IFileSystem
	{
		#region Variables
		private static string _rootDirPath;
		#endregion

		#region Constructors
		public CloudKitFileSystem(ISerializer serializer) : base(serializer) {}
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
			// The root sits under Unity's temporary cache path, and its directory is created here.
			string rootPath = Application.temporaryCachePath;
			_rootDirPath = Path.Combine(rootPath, rootDirName);
			Directory.CreateDirectory(_rootDirPath);

			Debug.Log("[CKFS] Initialize - rootPath=" + rootPath);
			return true;
		}

		public byte[] Read(string fileName)
		{
			// Retrieve its url
			string fileURL = GetFilePath(fileName);
			Debug.Log("[CKFS] Read - fileURL=" + fileURL);

			// Read all bytes from it
			return File.ReadAllBytes(fileURL);
		}

		public T Deserialize<T>(string path)
		{
			using (var ms = new MemoryStream(Read(path)))
			{
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string fileName, byte[] bytes)
		{
			Debug.Log("[CKFS] Write - fileName=" + fileName);
			// File.WriteAllBytes does not create directories, so the root folder must already
			// exist.
			File.WriteAllBytes(GetFilePath(fileName), bytes);
		}

		public void Serialize(string path, object obj)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				serializer.Serialize(ms, obj);

				Write(path, ms.ToArray());
			}
		}


		public void Delete(string fileName) 
		{
			string filePath = GetFilePath(fileName);

			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}
		}


		public bool Exists(string fileName) 
		{
			// Returns true only when the file is present on disk; GetFilePath
			// throws on an empty name.
			return File.Exists(GetFilePath(fileName));
		}
		#endregion
	}
}
