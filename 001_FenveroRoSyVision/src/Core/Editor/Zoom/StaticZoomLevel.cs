using System.Reflection;
using Fenvero.RoSyVision.Core.Editor.Zoom;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
	/// <summary>
	/// Represents a static zoom level. <see cref="ZoomResource.ZoomValueFormatString"/> is the default
	/// one used for display.
	/// </summary>
	[Obfuscation(Feature = "renaming", ApplyToMembers = false)]
	public class StaticZoomLevel : IZoomLevel {
		/// <summary>
		/// Any value is accepted; nothing checks it is positive.
		/// </summary>
		double zoom;
		/// <summary>
		/// Creates a new zoom level.
		/// </summary>
		/// <param name="zoom"></param>
		public StaticZoomLevel(double zoom) {
			Zoom = zoom;
		}

		/// <summary>
		/// Gets/sets the zoom value of this level.
		/// </summary>
		public double Zoom {
			get { return zoom; }
			set { zoom = value; }
		}


		/// <inheritdoc />
		public virtual string DisplayText {
			get {
				string s = ZoomResource.ZoomValueFormatString;
				// The value is formatted with the resource format string, so the display depends
				// on that resource.
				return zoom.ToString(s);
			}
		}

		/// <summary>
		/// Returns the same value set in the constructor or set via
		/// <see cref="Zoom"/>. The argument are ignored.
		/// </summary>
		/// <param name="currentZoom"></param>
		/// <param name="available"></param>
		/// <param name="desired"></param>
		/// <returns></returns>
		public double GetZoom(double currentZoom, System.Drawing.SizeF available, System.Drawing.SizeF desired) {
			// Fixed levels ignore the available and desired sizes; only fit levels use them.
			return Zoom;
		}
	}
}
