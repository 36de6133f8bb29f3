using System.Drawing;
using System.Drawing.Drawing2D;
using Fenvero.RoSyVision.Core.View.Geometry;

namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// A layered pane whose layers are drawn enlarged by <see cref="Scale"/>. The scale is part of
    /// the client transformation, so painting, hit testing and the translations to and from the
    /// parent all go through it; the client area is the bounds inside the insets divided by the
    /// scale, and the preferred size is that of the layers multiplied by it.
    /// </summary>
    public class ScalableLayeredPane : LayeredPane, IScalableFigure {
        private double scale = 1.0;

        /// <summary>
        /// The zoom factor: 2 draws a layer point (10,10) at (20,20) of this pane's parent.
        /// </summary>
        public double Scale {
            get { return scale; }
            set {
                if (scale == value) {
                    return;
                }
                scale = value;
                Revalidate();
                Repaint();
            }
        }

        /// <inheritdoc />
        public override RectangleF ClientArea {
            get {
                RectangleF area = base.ClientArea;
                float s = (float)scale;
                return new RectangleF(area.X / s, area.Y / s, area.Width / s, area.Height / s);
            }
        }

        /// <inheritdoc />
        public override Matrix CreateClientTransformation() {
            Matrix matrix = base.CreateClientTransformation();
            if (matrix == null) {
                matrix = new Matrix();
            }
            // Prepended, so a child point is scaled before any shift of the base.
            matrix.Scale((float)scale, (float)scale);
            return matrix;
        }

        /// <inheritdoc />
        public override SizeF GetPreferredSize(float wHint, float hHint) {
            SizeF size = base.GetPreferredSize(wHint, hHint);
            Insets insets = Insets;
            float s = (float)scale;
            return new SizeF((size.Width - insets.Width) * s + insets.Width,
                             (size.Height - insets.Height) * s + insets.Height);
        }
    }
}
