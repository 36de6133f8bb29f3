using System.Drawing;

namespace Fenvero.RoSyVision.Core.Controller.Requests {
    /// <summary>
    /// An interface for an request that can be used to specify a location 
    /// to an <see cref="IEditPart">edit part</see> and 
    /// <see cref="IEditPolicy">edit policies</see>.
    /// </summary>
    public class LocationRequest : Request {
        /// <summary>
        /// Defaults to (0, 0) until set.
        /// </summary>
        private PointF location;

        /// <summary>
        /// A constructor.
        /// </summary>
        public LocationRequest() {
        }

        /// <summary>
        /// A constructor that accepts the request type.
        /// </summary>
        /// <param name="type">The request type used to determine associated
        /// <see cref="IEditPolicy">edit policies</see> in a host
        /// <see cref="IEditPart">edit part</see>.</param>
        public LocationRequest( object type ) : base( type ) {
        }

        /// <summary>
        /// location setter.
        /// </summary>
        public PointF Location {
            get { return location; }
            set { location = value; }
        }
    }
}
