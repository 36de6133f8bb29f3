using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Shapes
{
	/// <summary>
	/// A shape representing a polygon, which consists of a series of
	/// additive points.
	/// </summary>
    public class Polygon : AbstractPointListShape
    {
		/// <inheritdoc />
        protected override void FillShape(Graphics graphics) {
        	PointF[] points = this.PointArray;
            // FillPolygon needs more than one point; smaller lists draw nothing.
            if (points.Length > 1) {
            	graphics.FillPolygon(BackgroundBrush, points);
            }
        }

		/// <inheritdoc />
        protected override void OutlineShape(Graphics graphics) {
        	PointF[] points = this.PointArray;
            if (points.Length > 1) {
            	graphics.DrawPolygon(Pen, points);
            }
        }
    }
}
