using System;
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Layouts
{
    /// <summary>
    /// Places every child on the whole client area of its container, so the children lie on top
    /// of each other. The preferred size is the largest preferred size of the visible children
    /// plus the container's insets.
    /// </summary>
    public class StackLayout : AbstractHintLayout {
        /// <inheritdoc />
        protected override SizeF? CalculatePreferredSize(IFigure container, float wHint, float hHint) {
            Geometry.Insets insets = container.Insets;
            // Hints are passed on without the insets, never below 0; -1 stays unconstrained.
            if (wHint > -1) {
                wHint = Math.Max(0, wHint - insets.Width);
            }
            if (hHint > -1) {
                hHint = Math.Max(0, hHint - insets.Height);
            }
            SizeF size = SizeF.Empty;
            foreach (IFigure child in container.Children) {
                if (child.IsVisible) {
                    SizeF childSize = child.GetPreferredSize(wHint, hHint);
                    size.Width = Math.Max(size.Width, childSize.Width);
                    size.Height = Math.Max(size.Height, childSize.Height);
                }
            }
            return size + insets.Size;
        }

        /// <inheritdoc />
        public override void Layout(IFigure container) {
            RectangleF area = container.ClientArea;
            foreach (IFigure child in container.Children) {
                child.Bounds = area;
            }
        }
    }
}
