using System;
using System.Reflection;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Vellelix.Extern;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;
using static Fenvero.RoSyVision.Vellelix.Extern.Rst;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Elements;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Etka.Model
{
	/// <summary>
	/// Element zur Darstellung geclippter MRCI-Bilder
	/// </summary>
	internal class ClippedMrciImageElement : MrciImageElement
	{		
		/// <summary>
		/// Passed to the native call as the area's transparency, separate from the caller's
		/// transparency argument.
		/// </summary>
		private const int AreaTransparency=255;
		
		/// <summary>
		/// Element, welches das Clipping durchführt
		/// </summary>
		private IElement clipElement;
		/// <summary>
		/// Element, welches befüllt werden soll
		/// </summary>
		private MrciImageElement rootElement;
		/// <summary>
		/// angegebene InflateSize in 1/100000m
		/// </summary>
		private double inflateSize;
		
		/// <summary>
		/// Initialisiere eine neue Instanz von <see cref="ClippedMrciImageElement"/>
		/// </summary>
		public ClippedMrciImageElement()
		{
			// Für Arealdarstellung wichtig:
			ColorMapFile=EtkaSettings.Default.Selection_ColorMap;
		}
		
		/// <summary>
		/// Setze ClipElement
		/// </summary>
		public IElement ClipElement {
			get { return this.clipElement; }
			set { clipElement=value; }
		}
		
		/// <summary>
		/// Setze RootElement
		/// </summary>
		public MrciImageElement RootElement {
			get { return this.rootElement; }
			set { rootElement=value; }
		}
		
		/// <summary>
		/// Inflate-Size
		/// </summary>
		public double InflateSize {
			get { return this.inflateSize; }
			set { inflateSize=value; }
		}
								
		#region MrciImageElement override
		
		/// <summary>
		/// Überschriebene Implementierung
		/// <para>
		/// wird nun im grandparent aufgerufen (vellelix)
		/// </para>
		/// </summary>
		internal override int FillImageData(ref RST_BOX_T imageBox, ref CLG_SAFFTRAF_T transformation, int transparency, int[] backgroundColor, string colorMapFile, ResamplingFilter resamplingMethod, double gammaFactor, double filterScale, byte[] data, IntPtr dataHandle)
		{
			// RootElement kann ich mir beliebig basteln,
			// daher müssen die Optionen auch so festgelegt werden, wie ich sie haben will
			if (rootElement!=null)
			{
				// The options of rootElement override the caller's values so the area is rendered
				// with the root image's settings.
				resamplingMethod=rootElement.ResamplingMethod;
				gammaFactor=rootElement.GammaFactor;
				filterScale=rootElement.FilterScale;
			}
			if (log.IsDebugEnabled)
				log.Debug("FillImageData with colorMapFile: "+colorMapFile+", resamplingMethod: "+resamplingMethod);
			// ClipElement must be set to an Element; otherwise cl is null and reading cl.Isn
			// throws.
			Element cl=ClipElement as Element;
			// The buffer size passed on is data.Length, so data must be non-null and sized for
			// imageBox; a nonzero return is handed back to the caller unchecked.
			return Raco.raco_mrciarea2bm(VellelixHandle, Isn, cl.Isn, colorMapFile, ref imageBox, ref transformation, InflateSize, Log, transparency, AreaTransparency, backgroundColor, (int)resamplingMethod, gammaFactor, filterScale, 100, 1, data.Length, dataHandle);
		}
		
		/// <summary>
		/// Callback through which the native call reports messages, routed to debug logging.
		/// </summary>
		private void Log(string message)
		{
			log.Debug(message);
		}
		private static readonly ILog log=LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		#endregion
	}
}
