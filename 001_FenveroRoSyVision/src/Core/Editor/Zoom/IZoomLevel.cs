/*
 * Labelled zoom choice computing a zoom from current zoom, available and desired sizes.
 */
using System.Drawing;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
    public interface IZoomLevel  {
        string DisplayText { get; }

        double GetZoom(double currentZoom, SizeF available, SizeF desired);
    }
}
