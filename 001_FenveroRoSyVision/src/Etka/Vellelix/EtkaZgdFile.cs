using System.Reflection;

using Fenvero.RoSyVision.Vellelix;

namespace Fenvero.RoSyVision.Etka.Vellelix
{
	/// <summary>
	/// ZgdFile Implementierung für Etka
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=true)]
	public class EtkaZgdFile : ZgdFile
	{
		
		/// <summary>
		/// Initialisiere eine neue Instanz von <see cref="EtkaZgdFile"/>
		/// </summary>
		/// <param name="fileName">Dateiname</param>
		public EtkaZgdFile(string fileName) : base(fileName)
		{
		}
		
			
		/// <summary>
		/// Erstelle eine neue Instanz der Klasse <see cref="VellelixFile"/>
		/// (hier: EtkaVellelixFile)
		/// </summary>
		/// <param name="vellelixFileName">Dateiname der Datei in der ZGD</param>
		/// <returns>VellelixFile-Instanz</returns>
		protected override VellelixFile CreateSdgFile(string vellelixFileName)
		{
			// The container file name goes in as originalFileName so the native open knows the
			// source of the inner file.
			return new EtkaVellelixFile(vellelixFileName, FileName);
		}
	}
}
