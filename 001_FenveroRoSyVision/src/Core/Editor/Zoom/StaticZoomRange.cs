using System;
using System.Reflection;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
	/// <summary>
	/// A strict set of zoom levels.
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=false)]
	public class StaticZoomRange : IZoomRange {
		double[] zoomLevels;
		/// <summary>
		/// Creates a new instance of <see cref="StaticZoomRange"/>.
		/// </summary>
		/// <param name="zoomLevels">the array of available zoom levels</param>
		public StaticZoomRange(double[] zoomLevels) {
			ZoomLevels = zoomLevels;
		}
		/// <summary>
		/// Gets/sets the array of zoom levels.
		/// </summary>
		public double[] ZoomLevels {
			get {return zoomLevels;}
			set {
				zoomLevels = value;
				// Sorts the array passed in, in place, so the caller's array is reordered; a null
				// array throws.
				Array.Sort(zoomLevels);
			}
		}
		
		/// <summary>
		/// Returns the smallest zoom level, or NaN if there are none.
		/// </summary>
		public double MinZoom {
			get { return ZoomLevels.Length == 0 ? double.NaN : zoomLevels[0]; }
		}
		/// <summary>
		/// Returns the largest zoom level, or NaN if there are none.
		/// </summary>
		public double MaxZoom {
			get { return ZoomLevels.Length == 0 ? double.NaN : zoomLevels[zoomLevels.Length - 1]; }
		}

		/// <summary>
		/// <see cref="ZoomLevels"/>
		/// </summary>
		public double[] PreferredZoomLevels {
			get { return ZoomLevels; }
		}

		/// <summary>
		/// Returns the smallest larger value in the <see cref="ZoomLevels">collection</see>.
		/// If none matches, returns the <paramref name="currentZoom" />.
		/// </summary>
		public double GetNextZoom(double currentZoom) {
			// Relies on the ascending sort: the first greater value is the nearest one above.
			foreach (double zoom in ZoomLevels) {
				if (zoom > currentZoom) {
					return zoom;
				}
			}
			return currentZoom;
		}

		/// <summary>
		/// Returns the value in the <see cref="ZoomLevels">collection</see> preceding the first one
		/// that is not smaller than the <paramref name="currentZoom"/>, but never more than
		/// <paramref name="currentZoom"/>. If none match, returns <see cref="MaxZoom"/> when it is
		/// smaller, otherwise <paramref name="currentZoom"/>.
		/// </summary>
		public double GetPreviousZoom(double currentZoom) {
			// Starts at 1 so a previous element exists. Example: levels 0.5, 1, 2 and current 1.5
			// give 1.
			for (int i = 1; i < ZoomLevels.Length; i++) {
				if (ZoomLevels[i] >= currentZoom) {
					return Math.Min(ZoomLevels[i-1], currentZoom);
				}
			}
			// For a current zoom above every level this gives the largest level; with no levels it
			// compares with NaN and returns the current zoom.
			return MaxZoom < currentZoom ? MaxZoom : currentZoom;
		}
	}
}
