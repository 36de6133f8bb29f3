/*
 * Draws the point list as connected straight segments.
 */
using System;
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.SimpleShapes
{
	///<summary>A polyline figure implementation in C#.</summary>
	public class Polyline : AbstractLinesShape
	{
		/// <inheritdoc />
		protected override void OutlineShape(Graphics graphics) {
			int size = Points.Count;
			PointF[] point;
			// A lone point is doubled so that DrawLines, which needs two points, draws a
			// zero-length segment.
			if (size == 1) {
				point = new PointF[] { points[0], points[0] };
			} else {
				point = new PointF[size];
				points.CopyTo(point, 0);
			}
			graphics.DrawLines(Pen, point);
		}
	}
}
