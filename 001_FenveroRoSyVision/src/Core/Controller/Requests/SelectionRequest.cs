namespace Fenvero.RoSyVision.Core.Controller.Requests {
    /// <summary>
    /// An interface for an request that can be used to specify a location 
    /// to an <see cref="IEditPart">edit part</see> and 
    /// <see cref="IEditPolicy">edit policies</see>.
    /// </summary>
    public class SelectionRequest : LocationRequest {
        /// <summary>
        /// A constructor.
        /// </summary>
        public SelectionRequest() {
        }
    }
}
