using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Freeform
{
    /// <summary>
    /// The extent and bounds rules shared by the freeform figures.
    /// </summary>
    internal static class FreeformHelper {
        /// <summary>
        /// The union of the children's extents (freeform children) or bounds (others), expanded
        /// by the host's insets; an empty rectangle at the origin without children.
        /// </summary>
        public static RectangleF GetFreeformExtent(IFigure host) {
            RectangleF? extent = null;
            foreach (IFigure child in host.Children) {
                IFreeformFigure freeform = child as IFreeformFigure;
                RectangleF r = freeform != null ? freeform.GetFreeformExtent() : child.Bounds;
                extent = extent.HasValue ? RectangleF.Union(extent.Value, r) : r;
            }
            return host.Insets.ExpandRectangle(extent ?? RectangleF.Empty);
        }

        /// <summary>
        /// Gives the host the bounds and its freeform children the same area inside the insets.
        /// </summary>
        public static void SetFreeformBounds(IFigure host, RectangleF bounds) {
            host.Bounds = bounds;
            bounds = host.Insets.CropRectangle(bounds);
            foreach (IFigure child in host.Children) {
                IFreeformFigure freeform = child as IFreeformFigure;
                if (freeform != null) {
                    freeform.FreeformBounds = bounds;
                }
            }
        }
    }
}
