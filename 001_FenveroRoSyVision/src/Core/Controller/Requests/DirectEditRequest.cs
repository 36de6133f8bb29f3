namespace Fenvero.RoSyVision.Core.Controller.Requests {
    /// <summary>
    /// A location request whose type defaults to "direct edit".
    /// </summary>
    public class DirectEditRequest : LocationRequest {

        /// <summary>
        /// A constructor.
        /// </summary>
        public DirectEditRequest() : base( "direct edit" ) {
        }

        /// <summary>
        /// A constructor that accepts the request type.
        /// </summary>
        /// <param name="type">The request type used to determine associated
        /// <see cref="IEditPolicy">edit policies</see> in a host
        /// <see cref="IEditPart">edit part</see>.</param>
        public DirectEditRequest( object type ) : base( type ) {
        }
    }
}
