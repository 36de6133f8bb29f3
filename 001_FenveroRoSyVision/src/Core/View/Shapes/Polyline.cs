using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Shapes
{
	///<summary>A polyline figure: lines through its points.</summary>
	public class Polyline : AbstractLinesShape
	{
		/// <inheritdoc />
		protected override void OutlineShape(Graphics graphics) {
			PointF[] points = PointArray;
			// DrawLines needs at least two points, so a single point is doubled to draw a dot.
			if (points.Length == 1) {
				points = new PointF[] { points[0], points[0] };
			}
			graphics.DrawLines(Pen, points);
		}
	}
}
