using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Elements {
    /// <summary>
    /// Represents a cubical spline based on four points.
    /// </summary>
    public interface ICubicSpline : INodeContainerShape, IShape {
        /// <summary>
        /// Gets or sets the start direction.
        /// </summary>
        /// <value>The start direction.</value>
        IPoint StartDirection {
            // The direction is held as an IPoint, so its X and Y give a direction rather than a
            // position.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the end direction.
        /// </summary>
        /// <value>The end direction.</value>
        IPoint EndDirection {
            get;
            set;
        }
    }
}
