/*
 * Holds the serializer passed to each platform file system's constructor, for their Serialize and
 * Deserialize methods to use.
 */
namespace Gardaro.Framework.FileSystem
{
	/// <summary>
	/// Base implementation of IFileSystem.
	/// </summary>
	public abstract class BaseFileSystem 
	{
		#region Fields
		protected ISerializer serializer;
		#endregion

		#region Constructors
		public BaseFileSystem(ISerializer serializer)
		{
			this.serializer = serializer;
		}
		#endregion
	}

}
