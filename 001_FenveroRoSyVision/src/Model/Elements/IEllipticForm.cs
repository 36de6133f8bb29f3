using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Elements {

    /// <summary>
    /// Represents an elliptic form captured by center, radius and angles of start and end.
    /// </summary>
    public interface IEllipticForm : IGeometricElement {
        /// <summary>
        /// Gets or sets the center of this elliptic form.
        /// </summary>
        /// <value>The center of this elliptic form.</value>
        IPoint Center {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the angle from which begin to build the arc.
        /// </summary>
        /// <value>The start angle, defined in radians.</value>
        float AngleStart {
            // Angles are float while Center and Radius use double, so values taken from Math lose
            // precision. For example, Math.PI is stored as 3.1415927f.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the angle to end the building of the arc.
        /// </summary>
        /// <value>The end angle, defined in radians.</value>
        float AngleEnd {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the radius of this ellipse.
        /// </summary>
        /// <value>The measure of the radius, indicated in millimeters.</value>
        double Radius {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value which describes ellipse mapping
        /// </summary>
        /// <value>The transformation matrix.</value>
        IMatrix Transformation {
            // Radius alone gives one measure, and this matrix carries any further shaping or
            // placement of the form.
            get;
            set;
        }
    }
}
