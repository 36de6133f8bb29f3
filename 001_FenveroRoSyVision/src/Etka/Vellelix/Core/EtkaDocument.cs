using System.Collections.Generic;
using System.Reflection;
using System.Text;

using Fenvero.RoSyVision.Etka.Vellelix.Extern;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Etka.Vellelix.Core
{
	/// <summary>
	/// Spezielle Dokumenteigenschaften für Etka
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=true)]
	public class EtkaDocument : Document
	{
		/// <summary>
		/// ImageSize
		/// </summary>
		private ISize imageSize;
		/// <summary>
		/// Dpi
		/// </summary>
		private int dpi;
		/// <summary>
		/// Anzahl Hotspots
		/// </summary>
		private int numberHotspots;
		
		/// <summary>
		/// Erfrage/Setze ImageSize
		/// <para>
		/// Im Falle des Gettens wird, falls notwendig
		/// die Imageinfo geladen.
		/// </para>
		/// </summary>
		public ISize ImageSize {
			get {
				// Each getter loads lazily; the first read of any of the three fills all three
				// from one native call.
				LoadImageInfo();
				return imageSize;
			}			
			// Setting ImageSize to a non-null value stops the lazy load, so Dpi and NumberHotspots
			// then keep whatever they were set to.
			set { imageSize=value; }
		}
		
		/// <summary>
		/// Erfrage/Setze DPI-Wert
		/// <para>
		/// Im Falle des Gettens wird, falls notwendig
		/// die Imageinfo geladen.
		/// </para>
		/// </summary>
		public int Dpi {
			get {
				LoadImageInfo();
				return dpi;
			}
			set { dpi=value; }
		}
		
		/// <summary>
		/// Erfrage/Setze numberHotspots
		/// <para>
		/// Im Falle des Gettens wird, falls notwendig
		/// die Imageinfo geladen.
		/// </para>
		/// </summary>
		public int NumberHotspots {
			get {
				LoadImageInfo();
				return numberHotspots;
			}
			set { numberHotspots=value; }
		}
		
		/// <summary>
		/// Image-Informationen laden
		/// </summary>
		protected virtual void LoadImageInfo()
		{			
			// imageSize serves as the loaded marker, as it is assigned only after the native call
			// succeeds.
			if (imageSize!=null)
				return;
			int orgSizeX, orgSizeY;
			// Imageinfo holen:
			ErrorCodeException.ThrowOnError(Etk.etk_getimginfo(VellelixHandle, out orgSizeX, out orgSizeY, out dpi, out numberHotspots));			
			imageSize=GeometryFactory.RegisteredInstance.CreateISize(orgSizeX, orgSizeY);
		}
		
		private static readonly ILog log=LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Liste aller Hotspots (Texte) holen
		/// </summary>
		/// <returns>Hotspotliste</returns>
		public string[] GetHotspotTexts()
		{
			log.Enter();
			// Fixed buffer; positions that do not fit are reported through bytesOut and then
			// dropped, with only a warning.
			var buffer=new byte[8096];
			log.Debug("Calling etk_getposnrs()");
			int numbers, bytesOut;
			int result=Etk.etk_getposnrs(VellelixHandle, buffer.Length, out numbers, out bytesOut, buffer);
			if (log.IsDebugEnabled)
				log.Debug("etk_getposnrs() finished. Result: "+result);
			ErrorCodeException.ThrowOnError(result);
			if (bytesOut>0 && log.IsWarnEnabled)
				log.Warn("Unable to retrieve "+bytesOut+" hotspot numbers. Not enough space in result buffer.");
			log.Debug("Collecting numbers.");
			// numbers is only a capacity hint; the list holds what is parsed from the buffer.
			List<string> strings=new List<string>(numbers);
			StringBuilder sb=new StringBuilder();
			// Scans the whole buffer, not just the filled part. Entries end with a zero byte,
			// empty ones are skipped, and each byte maps to one char, so multi-byte text is not
			// decoded.
			for(int i=0; i<buffer.Length; i++)
			{
				char c=(char)buffer[i];
				if (c=='\0')
				{
					// Nächsten Eintrag in die Liste aufnehmen.
					if (sb.Length>0)
					{
						strings.Add(sb.ToString());
						sb.Length=0;
					}
				}else
					sb.Append(c);
			}
			if (log.IsDebugEnabled)
				log.Exit("Numbers: "+string.Join(",", strings.ToArray()));
			return strings.ToArray();
		}
		
		/// <summary>
		/// Setze den Hotspot-Zoomfaktor
		/// </summary>
		public int HotSpotSizeFactor {
			// Write-only; the value goes straight to the native call, and error codes throw.
			set { ErrorCodeException.ThrowOnError(Etk.etk_resizhspcirc(VellelixHandle, value)); }
		}
	}
}
