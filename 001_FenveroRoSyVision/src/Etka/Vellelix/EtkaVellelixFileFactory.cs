using System.Reflection;

using Fenvero.RoSyVision.Vellelix;

namespace Fenvero.RoSyVision.Etka.Vellelix
{
	/// <summary>
	/// implementierung einer VellelixFileFactory für Etka
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=true)]
	public class EtkaVellelixFileFactory : VellelixFileFactory
	{		
		/// <summary>
		/// Erzeuge EtkaZgdFile
		/// </summary>
		/// <param name="fileName">Dateiname
		/// </param>
		/// <returns>ZgdFile</returns>
		protected override VellelixFile CreateZgdFile(string fileName)
		{
			// Files opened from a ZGD container are created as Etka variants.
			return new EtkaZgdFile(fileName);
		}
	}
}
