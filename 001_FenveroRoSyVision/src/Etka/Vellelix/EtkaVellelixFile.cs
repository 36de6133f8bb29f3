using System;
using System.Reflection;

using Fenvero.RoSyVision.Etka.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix;
using Fenvero.RoSyVision.Vellelix.Extern;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;
using static Fenvero.RoSyVision.Vellelix.Extern.VellelixDef;
using Fenvero.RoSyVision.Vellelix.Model.Core;

namespace Fenvero.RoSyVision.Etka.Vellelix
{
	/// <summary>
	/// <see cref="VellelixFile"/> Implementierung für Etka.
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=true)]
	public class EtkaVellelixFile : HandledVellelixFile
	{
		private string key;
		private string originalFileName;
		
		/// <summary>
		/// Initialisiere eine neue Instanz von <see cref="EtkaVellelixFile"/>
		/// </summary>
		/// <param name="fileName">Dateiname</param>
		/// <param name="originalFileName">Ursprünglicher Dateiname (im Falle einer tempdatei)</param>
		public EtkaVellelixFile(string fileName, string originalFileName) : base(fileName)
		{
			this.originalFileName=originalFileName;
		}
		
		/// <summary>
		/// Überschriebene Implementierung. Erzeuge ein EtkaDocument.
		/// </summary>
		/// <returns>Etka Document</returns>
		protected override Document CreateDocument()
		{
			return new Etka.Vellelix.Core.EtkaDocument();
		}
		
		/// <summary>
		/// Überschriebene Implementierung. Führt das eigentliche Öffnen der Datei aus.
		/// </summary>
		/// <returns>Öffnen die Datei erfolgreich wurde das Handle zurückgegeben,
		/// im Fehlerfall IntPtr.Zero</returns>
		protected override IntPtr DoOpen()
		{
			IntPtr handle=IntPtr.Zero;
			CLG_BOX_T box=new CLG_BOX_T();
			// The open mode is passed as 1 when read-only and 0 otherwise; any error code throws,
			// so a failing open never returns a zero handle here.
			ErrorCodeException.ThrowOnError(Extern.Imis.imis_getshdl(FileName, VELLELIX_DISP_T.vellelix_old_e, VELLELIX_FILETYP_T.vellelix_geo_e, IsReadOnly ? 1 : 0, key, originalFileName,
			                                                  ref box, ref handle));
			return handle;
		}
		
		/// <summary>
		/// Überschriebene Implementierung. Führt die eigentliche Freigabe der Datei aus.
		/// </summary>
		protected override void DoClose()
		{
			// Errors on release throw, so a close that fails is not silent.
			ErrorCodeException.ThrowOnError(Extern.Imis.imis_relshdl(Handle, IntPtr.Zero));
		}
	}
}
