/*
 * Zoom level carrying a fixed Zoom value plus MinZoom and MaxZoom.
 */
namespace Fenvero.RoSyVision.Core.Editor.Zoom {
  public interface IFixedZoomLevel : IZoomLevel {
    double Zoom { get; }
    double MinZoom { get; }
    double MaxZoom { get; }
  }
}
