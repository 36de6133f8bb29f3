/*
 * Border contract: it gives a figure's insets and preferred size, reports whether it is opaque,
 * and paints onto Graphics using given Insets.
 */
using System.Drawing;
using Fenvero.RoSyVision.Core.View.Geometry;

namespace Fenvero.RoSyVision.Core.View {
    public interface IBorder {
        Insets GetInsets(IFigure figure);
        SizeF GetPreferredSize(IFigure figure);
        bool IsOpaque { get; }

        void Paint(IFigure figure, Graphics graphics, Insets insets);
    }
}
