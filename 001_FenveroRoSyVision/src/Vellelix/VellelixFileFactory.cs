using System.IO;
using System.Reflection;
using VellelixDef=Fenvero.RoSyVision.Vellelix.Extern.VellelixDef;
using Fenvero.Util.Logging;
using Fenvero.RoSyVision.Model.Core;
using System;

namespace Fenvero.RoSyVision.Vellelix
{
	/// <summary>
	/// Member names are excluded from renaming, which keeps them stable for callers that look them
	/// up by name.
	/// </summary>
	[System.Reflection.ObfuscationAttribute(Feature="renaming", ApplyToMembers=true)]
	public class VellelixFileFactory
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// A type hint about the underlying files contenttype.
		/// This does not have to match the files extension.
		/// </summary>
		public enum FileTypeHint
		{
			Unknown,
			Vellelix,
			Zdg
		}

		/// <summary>
		/// Chooses the file class from the extension alone; the file contents are not inspected.
		/// </summary>
		public VellelixFile CreateFile(string fileName)
		{
			return CreateFile(fileName, GetFileTypeHint(fileName));
		}
	
		/// <summary>
		/// Creates a <see cref="VellelixFile"/> instance for the given file name and file type hint.
		/// </summary>
		/// <param name="fileName">The file name.</param>
		/// <param name="fileTypeHint">A type hint about the underlying file contents.</param>
		/// <returns>A VellelixFile instance.</returns>
		public virtual VellelixFile CreateFile(string fileName, FileTypeHint fileTypeHint)
		{
			VellelixFile file = null;
			switch (fileTypeHint)
			{
				case FileTypeHint.Vellelix:
					file = CreateVellelixFile(fileName);
					break;
				case FileTypeHint.Zdg:
					file = CreateZgdFile(fileName);
					break;
				// Unknown extensions fall back to the same file class as the first hint.
				default:
					file = CreateVellelixFile(fileName);
					break;
			}

			return file;
		}
	
		/// <summary>
		/// Comparison ignores case, so ".VELLELIX" and ".Vellelix" match. A name with no extension yields
		/// Unknown.
		/// </summary>
		public FileTypeHint GetFileTypeHint(string fileName)
		{
			string extension = Path.GetExtension(fileName);
			FileTypeHint result = FileTypeHint.Unknown;
			if (extension.Equals(".vellelix", System.StringComparison.CurrentCultureIgnoreCase))
			{
				result = FileTypeHint.Vellelix;
			}
			else if (extension.Equals(".zgd", System.StringComparison.CurrentCultureIgnoreCase))
			{
				result = FileTypeHint.Zdg;
			}
            
			return result;
		}

		protected virtual VellelixFile CreateZgdFile(string fileName)
		{
			return new ZgdFile(fileName);
		}

		protected virtual VellelixFile CreateVellelixFile(string fileName)
		{
			return new HandledVellelixFile(fileName);
		}
	}   
}
