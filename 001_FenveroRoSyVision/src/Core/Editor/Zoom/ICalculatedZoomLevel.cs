/*
 * Zoom level adding an overload that computes zoom from available and desired sizes only.
 */
using System.Drawing;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
    public interface ICalculatedZoomLevel : IZoomLevel {
        double GetZoom(SizeF available, SizeF desired);
    }
}
