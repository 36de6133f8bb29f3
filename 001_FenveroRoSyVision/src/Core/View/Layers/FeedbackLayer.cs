using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// Layer for feedback figures: disabled, so hit testing passes through it, and as large as
    /// its figures, so feedback does not enlarge the preferred size of the layers below.
    /// </summary>
    public class FeedbackLayer : Layer {
        public FeedbackLayer() {
            IsEnabled = false;
        }

        /// <summary>
        /// The size of the union of the children's bounds and the origin.
        /// </summary>
        public override SizeF GetPreferredSize(float wHint, float hHint) {
            RectangleF union = RectangleF.Empty;
            foreach (IFigure child in Children) {
                union = RectangleF.Union(union, child.Bounds);
            }
            return union.Size;
        }
    }
}
