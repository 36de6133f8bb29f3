using System.Drawing;

namespace Fenvero.RoSyVision.Core.Controller {
    /// <summary>
    /// A helper object for scrolling when dragging an item just outside of the viewable
    /// area.
    /// </summary>
    public interface IAutoexposeHelper {
        /// <summary>
        /// Detect reports whether the point calls for scrolling. Expose scrolls, and Stop ends it.
        /// </summary>
        bool Detect(PointF where);
        void Expose(PointF where);
        void Stop();
    }
}
