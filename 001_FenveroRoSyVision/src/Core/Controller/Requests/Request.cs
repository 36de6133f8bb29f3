namespace Fenvero.RoSyVision.Core.Controller.Requests {
    /// <summary>
    /// An interface which is used to provide additional information about an
    /// action that a user wishes to performed by communicating they types of
    /// operations with the underlying edit polcies and the edit parts.
    /// </summary>
    /// <remarks>
    /// Request objects are used between edit parts and their edit policies
    /// to determine what <see cref="ICommand">command</see> will be returned
    /// to an <see cref="Tools.ITool">editor tool</see>.  They exist in an
    /// always valid state and be re-used everytime the writing tool wishes
    /// to query an edit part.
    /// 
    /// Request instances are not shared between different edit parts.  Edit
    /// parts are free to modify requests before passing them on to their
    /// edit policies and decendents.
    /// </remarks>
    public class Request : IRequest {
        /// <summary>
        /// The type stays null until set.
        /// </summary>
        public Request() {
        }

        public Request( object type ) {
            Type = type;
        }

        #region IRequest Members
        /// <summary>
        /// A property that determines what type of request we are describing.
        /// This string is checked against the request handlers of the
        /// edit ppolicies that are installed in an edit part.
        /// </summary>
        public virtual object Type {
            // Policies match on this value, so it should be set before the request is passed on.
            get { return type; }
            set { type = value; }
        }
        #endregion
        private object type;
    }
}
