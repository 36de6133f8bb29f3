using System.Collections.Generic;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.Util;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix.Model.Core
{
	/// <summary>
	/// Represents a document element with a list of nodes forming its shape.
	/// </summary>
	public abstract class NodeContainerShape : Shape, INodeContainerShape
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private IList<IPoint> points;

		#region attributes -----------------------------
		/// <inheritdoc cref="INodeContainerShape.StartPoint" />
		public virtual IPoint StartPoint
		{
			get;
			set;
		}

		/// <inheritdoc cref="INodeContainerShape.EndPoint"/>
		public virtual IPoint EndPoint
		{
			get;
			set;
		}

		/// <inheritdoc cref="INodeContainerShape.Points" />
		public virtual IList<IPoint> Points {
			get {
				if (points == null) {
					LoadPoints();
				}

				return points;
			}
			protected set { points = value; }
		}
		#endregion

		/// <summary>
		/// Gets the node coordinates for this document element.
		/// Was implemented by e.g. {@link Extern.Igsl.igsl_inqverts} before 3.1.0. 
		/// </summary>
		/// <param name="svtx">The double array of CLG_POSITION2D_T, where to store the nodes.</param>
		/// <returns></returns>
		internal abstract int FillPoints(Extern.Clg.CLG_POSITION2D_T[] svtx);

		/// <summary>
		/// Loads the points.
		/// </summary>
		protected virtual void LoadPoints() {
			// The buffer holds Discr + 2 nodes, e.g. Discr 10 gives room for 12.
			int maxPoints = Discr + 2;
			var svtx = new Extern.Clg.CLG_POSITION2D_T[maxPoints];
			int nvtx = FillPoints(svtx);
			// More nodes than the buffer holds is treated as an error instead of silently
			// truncating.
			if (nvtx > maxPoints) {
				throw new VellelixException("Got " + nvtx + " Points, but expected max " + maxPoints + " Points.");
			} 
			// Logs only when fewer than Discr nodes arrive; short results with one or two extra
			// missing nodes are expected.
			if (log.IsDebugEnabled && nvtx < maxPoints - 2) { // BUGFIX 3.0.9 there are shapes with one end node identical to start node.
				// if we only got two points, no need for log, because that is no error and igsl_inqverts does not report how many points are available (e.g. overlays, or two points and "a bow")
				log.Debug("Got " + nvtx + " Points, expected max " + maxPoints + " Points."); 
			}
			// The read-only list is cached; later reads of Points reuse it until it is replaced
			// through the setter.
			points = CollectionsUtil.AsReadOnly(Geometry.GeometryConverter.ToIPointsList(svtx, nvtx));
		}

		/// <inheritdoc />
		public override string ToString()
		{
			string str = base.ToString() + " (Points: ";
			if (Points.Count == 0) {
				str += "()";
			} else {
				foreach (IPoint point in Points) {
					str += point.ToString();
				}
			}
			str += ")";
			return str;
		}
	}
}
