/*
 * Paints an ellipse inscribed in Bounds and hit-tests points against it, pulling the outline in by
 * half the line width (at least half a pixel) so the stroke stays inside.
 */
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Shapes
{
    public class Ellipse : Shape
    {
        public Ellipse()
		{
		}

		///<inheritdoc />
        public override bool ContainsPoint(float x, float y) {
            if (! base.ContainsPoint(x, y))
                return false;
            RectangleF bounds = Bounds;
            float dx = x - bounds.X - (bounds.Width / 2);
            float dy = y - bounds.Y - (bounds.Height / 2);
            // Scaled ellipse test: the sum is at most 256 exactly when (dx/(w/2))² + (dy/(h/2))² ≤
            // 1; in a 100×50 box, dx = 50, dy = 0 gives 256, on the edge and inside.
            return (dx*dx)*1024/(bounds.Width*bounds.Width)
                    + (dy*dy)*1024/(bounds.Height*bounds.Height) <= 256;
        }

        ///<inheritdoc />
        protected override void FillShape(Graphics graphics) {
            graphics.FillEllipse(this.BackgroundBrush, Bounds);
        }

        ///<inheritdoc />
        protected override void OutlineShape(Graphics graphics) {
			if (Fill && BackgroundColor == ForegroundColor)
				return;
			float outset = (float) (System.Math.Max(1, LineWidth) / -2);
			RectangleF ellipseBounds = bounds;
			ellipseBounds.Inflate(outset, outset);
            graphics.DrawEllipse(Pen, ellipseBounds);
        }
    }
}
