using System.Drawing;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
	/// <summary>
	/// A named zoom level that allows the page to be fit to it's bounds. It can fit thier width,
	/// height, or both.
	/// </summary>
	public class ZoomFitPage : IZoomLevel {
		/// <summary>
		/// The different modes of fitting
		/// </summary>
		public enum FitModes {
			/// <summary>Fits only the width</summary>
			FitWidth,
			/// <summary>Fits only the height</summary>
			FitHeight,
			/// <summary>Fits the smallest possible zoom</summary>
			FitBoth
		}
		/// <summary>
		/// Creates a new instance of <code>ZoomFitPage</code>.
		/// </summary>
		/// <param name="fitMode">the mode of fitting</param>
		public ZoomFitPage(FitModes fitMode) {
			FitMode = fitMode;
		}
		/// <summary>
		/// Gets/sets this levels <see cref="FitModes">fit mode</see>.
		/// </summary>
		public FitModes FitMode { get; set; }


		/// <inheritdoc />
		public string DisplayText {
			get {
				switch (FitMode) {
					case FitModes.FitWidth:
						return ZoomResource.LevelFitWidth;
					case FitModes.FitHeight:
						return ZoomResource.LevelFitHeight;
					case FitModes.FitBoth:
					default:
						return ZoomResource.LevelFitPage;
				}
			}
		}
		/// <summary>
		/// Returns the <code>value</code> calculated by attempting to fit the
		/// <paramref name="desired"></paramref> size into the <paramref name="available"/>
		/// size at the starting zoom of <paramref name="currentZoom"/>.
		/// If the height or width of the <paramref name="available"/> or <paramref name="desired"/>
		/// size is 0 for the chosen <see cref="FitModes">mode</see>, <paramref
		/// name="currentZoom" /> is returned.
		/// </summary>
		/// <param name="currentZoom">the current zoom level</param>
		/// <param name="available">the available area</param>
		/// <param name="desired">the desired size</param>
		/// 
		public double GetZoom(double currentZoom, SizeF available, SizeF desired) {
			double width;
			// A zero size would divide by zero or yield zero, so the current zoom is kept for that
			// axis.
			if (available.Width == 0 || desired.Width == 0) {
				width = currentZoom;
			} else {
				// Scales the current zoom by the ratio of sizes. Example: 800 available, 400
				// desired at zoom 1 gives 2.
				width = available.Width*currentZoom/desired.Width;
			}
			double height;
			if (available.Height == 0 || desired.Height == 0) {
				height = currentZoom;
			} else {
				height = available.Height*currentZoom/desired.Height;
			}
			switch (FitMode) {
				case FitModes.FitWidth:
					return width;
				case FitModes.FitHeight:
					return height;
				default:
				case FitModes.FitBoth:
					// The smaller of the two fits so the page stays within both width and height.
					return System.Math.Min(width, height);
			}
		}
	}
}
