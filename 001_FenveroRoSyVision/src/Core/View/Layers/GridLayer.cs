using System;
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// A layer that paints grid lines every 12 units in its foreground
    /// colour (light grey unless set), aligned to the origin of its parent's space.
    /// </summary>
    public class GridLayer : Layer {
        private const float GridSpacing = 12;

        public GridLayer() {
            ForegroundColor = Color.LightGray;
        }

        /// <summary>
        /// Only the lines within the clip are drawn.
        /// </summary>
        protected override void PaintFigure(Graphics graphics) {
            base.PaintFigure(graphics);
            RectangleF area = RectangleF.Intersect(Bounds, graphics.ClipBounds);
            for (float x = (float)Math.Ceiling(area.Left / GridSpacing) * GridSpacing; x <= area.Right; x += GridSpacing) {
                graphics.DrawLine(ForegroundPen, x, area.Top, x, area.Bottom);
            }
            for (float y = (float)Math.Ceiling(area.Top / GridSpacing) * GridSpacing; y <= area.Bottom; y += GridSpacing) {
                graphics.DrawLine(ForegroundPen, area.Left, y, area.Right, y);
            }
        }
    }
}
