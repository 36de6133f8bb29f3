using System.Reflection;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
	/// <summary>
	/// A set of named zoom levels. Zoom level names are evaluated, and if a <see cref="StaticZoomLevel" />,
	/// uses the zoom value. <see cref="ZoomFitPage" /> can also be used to fill the viewport.
	/// </summary>
	/// <remarks>Because the fit page zoom levels are performed each time a zoom state
	/// changes, implmentors should keep the number of fit page levels low.</remarks>
	[Obfuscation(Feature = "renaming", ApplyToMembers = true)]
	public class StaticZoomLevelRange : IZoomRange {
		ZoomManager zoomManager;
		IZoomLevel minZoomLevel;
		IZoomLevel maxZoomLevel;
		IZoomLevel[] zoomLevels;

		/// <summary>
		/// Creates a new zoom level range.
		/// </summary>
		/// <param name="zoomManager">the zoom manager performing evaluation</param>
		/// <param name="zoomLevels">the named zoom levels contained in this set</param>
		public StaticZoomLevelRange(ZoomManager zoomManager, IZoomLevel[] zoomLevels) {
			ZoomManager = zoomManager;
			ZoomLevels = zoomLevels;
		}

		/// <summary>
		/// Creates a new zoom level range.
		/// </summary>
		/// <param name="zoomManager">the zoom manager performing evaluation</param>
		/// <param name="zoomLevels">the named zoom levels contained in this set</param>
		public StaticZoomLevelRange(ZoomManager zoomManager, double[] zoomLevels) : this(zoomManager, ToZoomLevels(zoomLevels)) {}

		/// <summary>
		/// Creates a new zoom level range.
		/// </summary>
		/// <param name="zoomManager">the zoom manager performing evaluation</param>
		/// <param name="minZoomLevel">the minimum zoom level</param>
		/// <param name="maxZoomLevel">the maximum zoom level</param>
		/// <param name="zoomLevels">the named zoom levels contained in this set</param>
		public StaticZoomLevelRange(ZoomManager zoomManager, IZoomLevel minZoomLevel, IZoomLevel maxZoomLevel, IZoomLevel[] zoomLevels) {
			ZoomManager = zoomManager;
			MinZoomLevel = minZoomLevel;
			MaxZoomLevel = maxZoomLevel;
			ZoomLevels = zoomLevels;
		}

		/// <summary>
		/// Creates a new zoom level range.
		/// </summary>
		/// <param name="zoomManager">the zoom manager performing evaluation</param>
		/// <param name="minZoomLevel">the minimum zoom level</param>
		/// <param name="maxZoomLevel">the maximum zoom level</param>
		/// <param name="zoomLevels">the named zoom levels contained in this set</param>
		public StaticZoomLevelRange(ZoomManager zoomManager, IZoomLevel minZoomLevel, IZoomLevel maxZoomLevel, double[] zoomLevels) : this(zoomManager, minZoomLevel, maxZoomLevel, ToZoomLevels(zoomLevels)) {}

		/// <summary>
		/// Gets/sets the zoom manager
		/// </summary>
		/// <value></value>
		public ZoomManager ZoomManager {
			get { return zoomManager; }
			set { zoomManager = value; }
		}

		/// <summary>
		/// Gets/sets the minimum zoom level. Setting this value will not validate it.
		/// </summary>
		public IZoomLevel MinZoomLevel {
			get {
				// Reads the field, so this throws if ZoomLevels was set to null and the getter
				// never replaced it.
				if (minZoomLevel == null && zoomLevels.Length != 0) {
					// Taking the first and last entries as bounds relies on the levels being
					// sorted ascending.
					return CollectionsUtil.First(zoomLevels);
				}
				return minZoomLevel;
			}
			set { minZoomLevel = value; }
		}

		/// <summary>
		/// Gets/sets the maximum zoom level.
		/// </summary>
		public IZoomLevel MaxZoomLevel {
			get {
				if (maxZoomLevel == null && zoomLevels.Length != 0) {
					return CollectionsUtil.Last(zoomLevels);
				}
				return maxZoomLevel;
			}
			set { maxZoomLevel = value; }
		}

		/// <summary>
		/// Gets/sets the zoom levels. If an implementor set this value, they also must
		/// verify that the levels are valid by sorting them.
		/// </summary>
		public IZoomLevel[] ZoomLevels {
			get {
				if (zoomLevels == null) {
					zoomLevels = new IZoomLevel[0];
				}
				return zoomLevels;
			}
			set { zoomLevels = value; }
		}

		/// <summary>
		/// Gets the minimum zoom, by evaluating <see cref="MinZoomLevel"/>. If minZoomLevel is null
		/// and zoomLevels is not empty, it evaluates the first level in zoomLevels.
		/// </summary>
		public double MinZoom {
			get { return CalculateZoom(MinZoomLevel); }
		}

		/// <summary>
		/// Gets the MaxZoom by evaluating <see cref="MaxZoomLevel"/>. If
		/// that level is null, and zoom levels is not empty, it evaluates the last level in
		/// zoomLevels.
		/// </summary>
		public double MaxZoom {
			get { return CalculateZoom(MaxZoomLevel); }
		}

		/// <summary>
		/// Gets an array of the zoom values of the <see cref="StaticZoomLevel"/> instances among
		/// the min level, <see cref="ZoomLevels"/> and the max level. Other levels are skipped,
		/// meaning the returned array may contain fewer values than <see cref="ZoomLevels" />.
		/// </summary>
		public double[] PreferredZoomLevels {
			get {
				// Sized for every level plus both explicit bounds; trimmed below when some are not
				// static levels.
				double[] result = new double[ZoomLevels.Length + 2];
				int size = 0;
				// Uses the fields, not the properties, so implied bounds from the list are not
				// added twice.
				StaticZoomLevel level = minZoomLevel as StaticZoomLevel;
				if (level != null) {
					result[size] = level.Zoom;
					size++;
				}
				foreach (IZoomLevel zl in ZoomLevels) {
					level = zl as StaticZoomLevel;
					if (level != null) {
						result[size] = level.Zoom;
						size++;
					}
				}
				level = maxZoomLevel as StaticZoomLevel;
				if (level != null) {
					result[size] = level.Zoom;
					size++;
				}
				if (size == result.Length) {
					return result;
				}
				double[] array = new double[size];
				System.Array.Copy(result, array, array.Length);
				return array;
			}
		}

		#region IZoomRange Members

		/// <summary>
		/// Because zoom levels can exists outside thier bounds, this will return the first
		/// level larger then the zoom level it finds.
		/// </summary> 
		public double GetNextZoom(double currentZoom) {
			// Starts from the max, so the result never exceeds it; with no greater level the max
			// itself is returned, even if below the current zoom.
			double nextZoom = MaxZoom;
			foreach (IZoomLevel zl in ZoomLevels) {
				// Each level is evaluated through the zoom manager, so fit levels are recomputed
				// on every call.
				double zoom = CalculateZoom(zl);
				if (zoom > currentZoom && zoom < nextZoom) {
					nextZoom = zoom;
				}
			}
			return nextZoom;
		}

		/// <summary>
		/// Because zoom levels can exists outside thier bounds, this will return the first
		/// level smaller then the zoom level it finds.
		/// </summary>
		public double GetPreviousZoom(double currentZoom) {
			// Starts from the min, so with no smaller level the min itself is returned.
			double prevZoom = MinZoom;
			foreach (IZoomLevel zl in ZoomLevels) {
				double zoom = CalculateZoom(zl);
				if (zoom < currentZoom && zoom > prevZoom) {
					prevZoom = zoom;
				}
			}
			return prevZoom;
		}

		#endregion

		double CalculateZoom(IZoomLevel zoomLevel) {
			// Needs a zoom manager; a null one throws here.
			return ZoomManager.CalculateZoomValue(zoomLevel);
		}

		static IZoomLevel[] ToZoomLevels(double[] zoomValues) {
			IZoomLevel[] namedLevels = new IZoomLevel[zoomValues.Length];
			for (int i = 0; i < zoomValues.Length; i++) {
				namedLevels[i] = new StaticZoomLevel(zoomValues[i]);
			}
			return namedLevels;
		}
	}
}
