/*
 * Zoom limits and preferred levels; GetNextZoom and GetPreviousZoom step from a given current
 * zoom.
 */
namespace Fenvero.RoSyVision.Core.Editor.Zoom {
    public interface IZoomRange {
        double MinZoom { get; }
        double MaxZoom { get; }
        double[] PreferredZoomLevels { get; }

        double GetNextZoom(double currentZoom);
        double GetPreviousZoom(double currentZoom);
    }
}
