using System;
using System.Collections.Generic;
using System.Reflection;
using Fenvero.RoSyVision.Core.Editor.Zoom;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
	/// <summary>
	/// Represents a zoom range that can adapt to the current zoom value. Multiple-pringipled zooming
	/// can be set via increment and decrement factors. Continous zoom can be achieved with zoom-level
	/// snapping, if the amount of <see cref="MaxPreferredZoomLevels">zoom-levels</see> is high enough.
	/// The range can contain bounding <see cref="MinZoom">min</see> and/or <see cref="MaxZoom">max</see> values.
	/// </summary>
	[Obfuscation(Feature = "renaming", ApplyToMembers = false)]
	public class DynamicZoomRange : IZoomRange {
		double minZoom;
		/// <summary>
		/// Positive infinity means no upper bound, and 0 as min means no lower bound; both are left
		/// out of the preferred list.
		/// </summary>
		double maxZoom = double.PositiveInfinity;
		double incrementFactor = 2;
		double decrementFactor = 2;
		int maxPreferredZoomLevels = 10;
		double[] preferredZoomlevels;

		/// <summary>
		/// Creates a new range, with the given increment and decrement.
		/// </summary>
		/// <param name="incrementFactor"></param>
		public DynamicZoomRange(double incrementFactor) : this(incrementFactor, incrementFactor) {}

		/// <summary>
		/// Creates a new range.
		/// </summary>
		/// <param name="incrementFactor">the default zoom step</param>
		/// <param name="decrementFactor">the zoom step when decreasing</param>
		public DynamicZoomRange(double incrementFactor, double decrementFactor) : this(0, double.PositiveInfinity, incrementFactor, decrementFactor) {}

		/// <summary>
		/// Creates a new range, with bounding values.
		/// </summary>
		/// <param name="minZoom">the lower bounding value</param>
		/// <param name="maxZoom">the higher bounding value</param>
		/// <param name="incrementFactor">the default zoom step</param>
		public DynamicZoomRange(double minZoom, double maxZoom, double incrementFactor) : this(minZoom, maxZoom, incrementFactor, incrementFactor) {}

		/// <summary>
		/// Creates a new range, with bounding values.
		/// </summary>
		/// <param name="minZoom">the lower bounding value</param>
		/// <param name="maxZoom">the higher bounding value</param>
		/// <param name="incrementFactor">the default zoom step</param>
		/// <param name="decrementFactor">the zoom step when decreasing</param>
		public DynamicZoomRange(double minZoom, double maxZoom, double incrementFactor, double decrementFactor) {
			MinZoom = minZoom;
			MaxZoom = maxZoom;
			IncrementFactor = incrementFactor;
			DecrementFactor = decrementFactor;
		}

		/// <summary>
		/// Gets/sets the min zoom.
		/// </summary>
		public double MinZoom {
			get { return minZoom; }
			set {
				minZoom = value;
				// Every setter clears the cache so PreferredZoomLevels is rebuilt on the next
				// read.
				preferredZoomlevels = null;
			}
		}

		/// <summary>
		/// Gets/sets the max zoom.
		/// </summary>
		public double MaxZoom {
			get { return maxZoom; }
			set {
				maxZoom = value;
				preferredZoomlevels = null;
			}
		}

		/// <summary>
		/// Gets/sets the increment factor.
		/// </summary>
		public double IncrementFactor {
			get { return incrementFactor; }
			set {
				if (value <= 0) {
					throw new ArgumentException("Increment must be positive and not 0.");
				}
				incrementFactor = value;
				preferredZoomlevels = null;
			}
		}

		/// <summary>
		/// Gets/sets the decrement factor.
		/// </summary>
		public double DecrementFactor {
			get { return decrementFactor; }
			set {
				if (value <= 0) {
					throw new ArgumentException("Decrement must be positive and not 0.");
				}
				decrementFactor = value;
				preferredZoomlevels = null;
			}
		}

		/// <summary>
		/// Gets/sets the upper limit on the number of zoom levels. This value should only be
		/// used for continous zooming to define the number of snapping levels.
		/// </summary>
		public int MaxPreferredZoomLevels {
			get { return maxPreferredZoomLevels; }
			set {
				maxPreferredZoomLevels = value;
				preferredZoomlevels = null;
			}
		}

		/// <summary>
		/// Gets an array of preferred zoom levels. Cached internally.
		/// </summary>
		public double[] PreferredZoomLevels {
			get {
				if (preferredZoomlevels == null) {
					// The fixed entries are min, 1 and max.
					int fixedCount = 3;
					bool minInList = true;
					bool maxInList = true;
					if (MinZoom == 0) {
						minInList = false;
						fixedCount--;
					}
					if (MaxZoom == double.PositiveInfinity) {
						maxInList = false;
						fixedCount--;
					}
					// Never fewer than the fixed entries. Example: 10 levels, no bounds gives 1
					// fixed, 4 below 1 and 5 above.
					int max = Math.Max(MaxPreferredZoomLevels, fixedCount);
					List<double> result = new List<double>(max);
					int negativeCount = (max - fixedCount)/2;
					int positiveCount = (max - fixedCount - negativeCount);
					if (minInList) {
						result.Add(MinZoom);
					}
					for (int i = negativeCount; i > 0; i--) {
						// With a factor of 2 and 4 steps this yields 1/16, 1/8, 1/4, 1/2,
						// ascending; values at or below the min are dropped, so the list can be
						// shorter than the maximum.
						double nextVal = Math.Pow(1/decrementFactor, i);
						if (nextVal > minZoom) {
							result.Add(nextVal);
						}
					}
					//The focal point
					result.Add(1);
					for (int i = 1; i <= positiveCount; i++) {
						// With a factor of 2 and 5 steps this yields 2, 4, 8, 16, 32; values at or
						// above the max are dropped.
						double nextVal = Math.Pow(incrementFactor, i);
						if (nextVal < maxZoom) {
							result.Add(nextVal);
						}
					}

					if (maxInList) {
						result.Add(MaxZoom);
					}
					preferredZoomlevels = result.ToArray();
				}
				return preferredZoomlevels;
			}
		}

		#region IZoomRange Members

		/// <summary>
		/// Multiplies the current zoom with the increment factor. <see cref="MaxZoom"/> is
		/// not taken into account.
		/// </summary>
		/// <param name="currentZoom">the current zoom level</param>
		/// <returns>a new zoom level</returns>
		public double GetNextZoom(double currentZoom) {
			// Example: 1.5 with factor 2 gives 3, even if that exceeds MaxZoom.
			return currentZoom*IncrementFactor;
		}

		/// <summary>
		/// Divides the current zoom with the decrement factor. <see cref="MinZoom"/> is
		/// not taken into account.
		/// </summary>
		/// <param name="currentZoom">the current zoom level</param>
		/// <returns>a new zoom level</returns>
		public double GetPreviousZoom(double currentZoom) {
			return currentZoom/DecrementFactor;
		}

		#endregion
	}
}
