using System.Drawing;
using Fenvero.RoSyVision.Core.View.Viewport;

namespace Fenvero.RoSyVision.Core.View.Freeform
{
    /// <summary>
    /// A viewport for freeform contents: the contents cover their freeform extent and at least
    /// the visible client area, and the scroll extent follows the freeform extent.
    /// </summary>
    public class FreeformViewport : ViewportFigure {
        public FreeformViewport() {
            LayoutManager = new FreeformViewportLayout();
        }

        private class FreeformViewportLayout : ViewportLayout {
            /// <summary>
            /// The extent of the contents, taken from the origin, plus the insets.
            /// </summary>
            protected override SizeF? CalculatePreferredSize(IFigure parent, float wHint, float hHint) {
                IFreeformFigure contents = ((ViewportFigure)parent).Contents as IFreeformFigure;
                RectangleF extent = contents == null ? RectangleF.Empty : contents.GetFreeformExtent();
                extent = RectangleF.Union(extent, RectangleF.Empty);
                return extent.Size + parent.Insets.Size;
            }

            /// <summary>
            /// Gives the contents the union of their extent and the unscrolled client area.
            /// </summary>
            public override void Layout(IFigure figure) {
                ViewportFigure viewport = (ViewportFigure)figure;
                IFreeformFigure contents = viewport.Contents as IFreeformFigure;
                if (contents == null) {
                    return;
                }
                RectangleF area = viewport.ClientArea;
                area.Offset(-viewport.ViewLocation.X, -viewport.ViewLocation.Y);
                contents.FreeformBounds = RectangleF.Union(contents.GetFreeformExtent(), area);
            }
        }
    }
}
