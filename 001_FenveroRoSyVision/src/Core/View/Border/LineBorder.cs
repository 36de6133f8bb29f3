using System;
using System.Drawing;
using Fenvero.RoSyVision.Core.View.Geometry;

namespace Fenvero.RoSyVision.Core.View.Border
{
    /// <summary>
    /// An opaque border drawing a line of the given colour and width just inside the figure's
    /// bounds; the insets are the width rounded up to whole pixels.
    /// </summary>
    public class LineBorder : IBorder {
        private readonly Color color;
        private readonly double width;

        public LineBorder(Color color, double width) {
            this.color = color;
            this.width = width;
        }

        /// <inheritdoc />
        public Insets GetInsets(IFigure figure) {
            return new Insets((int)Math.Ceiling(width));
        }

        /// <inheritdoc />
        public SizeF GetPreferredSize(IFigure figure) {
            return SizeF.Empty;
        }

        /// <inheritdoc />
        public bool IsOpaque {
            get { return true; }
        }

        /// <summary>
        /// The line is centred half its width inside the bounds less the given insets, so it
        /// covers the border area exactly.
        /// </summary>
        public void Paint(IFigure figure, Graphics graphics, Insets insets) {
            RectangleF r = insets.CropRectangle(figure.Bounds);
            float half = (float)width / 2;
            r.Inflate(-half, -half);
            using (Pen pen = new Pen(color, (float)width)) {
                graphics.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            }
        }
    }
}
