using System;
using System.Drawing;
using System.Reflection;

using Fenvero.Util;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.View.SimpleShapes
{
	///<summary>Implementation of a figure that draws a curve interpolated over its list of points.</summary>
	public class Curve : AbstractLinesShape
	{

        /// <inheritdoc />
		protected override void OutlineShape(Graphics graphics) {
			// A point array is needed for DrawCurve; sized from the point count.
			PointF[] copy = new PointF[Points.Count];
			points.CopyTo(copy, 0);
			// DrawCurve needs at least two points; a shorter curve paints nothing.
			if (copy.Length < 2) {
				return;
			}
			try {
				graphics.DrawCurve(Pen, copy);
			} catch (OutOfMemoryException) {
				if (log.IsWarnEnabled) {
					log.Warn("Could not draw curve " + StringHelper.ToString(copy) + " due to OutOfMemoryException. Drawing lines.");
				}
				graphics.DrawLines(Pen, copy);
			}
		}

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
