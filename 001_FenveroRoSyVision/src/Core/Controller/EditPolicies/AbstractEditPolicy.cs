using Fenvero.RoSyVision.Core.Controller.Command;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Core.Controller.EditPolicies {
    /// <summary>
    /// A common implementation of <see cref="IEditPolicy"/>.
    /// </summary>
    public class AbstractEditPolicy : IEditPolicy {
        /// <summary>
        /// Has no effect until it is set; ToString shows when it is missing.
        /// </summary>
        public virtual IEditPart Host {
            get { return host; }
            set {
                host = value;
            }
        }
        private IEditPart host;

        #region IEditPolicy Members
        /// <summary>
        /// Activates the <see cref="IEditPolicy"/>.  
        /// </summary>
        public virtual void Activate() {
        }

        /// <summary>
        /// Deactivates the <see cref="IEditPolicy"/>.  
        /// </summary>
        public virtual void Deactivate() {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="request">The unused request.</param>
        public virtual void ShowSourceFeedback( IRequest request ) {
        }
        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="request">The unused request.</param>
        public virtual void EraseSourceFeedback( IRequest request ) {
        }
        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="request">The unused request.</param>
        public virtual void ShowTargetFeedback( IRequest request ) {
        }
        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="request">The unused request.</param>
        public virtual void EraseTargetFeedback( IRequest request ) {
        }

        /// <summary>
        /// Returns null.
        /// </summary>
        /// <param name="request">The unused request.</param>
        /// <returns>null</returns>
        public virtual Command.ICommand GetCommand( IRequest request ) {
            // Returning null means this policy adds no command for the request.
            return null;
        }

        /// <summary>
        /// Returns null.
        /// </summary>
        /// <param name="request">The unused request.</param>
        /// <returns>null</returns>
        public virtual IEditPart GetTargetEditPart( IRequest request ) {
            // Null means this policy does not make its host a target.
            return null;
        }

        /// <summary>
        /// Returns false.
        /// </summary>
        /// <param name="request">The unused request.</param>
        /// <returns>false</returns>
        public virtual bool UnderstandsRequest( IRequest request ) {
            return false;
        }
        #endregion

        #region Object Members
        /// <summary>
        /// Returns the source edit part's description followed by the name
        /// of the class for this edit policy.
        /// </summary>
        /// <returns>description string</returns>
        public override string ToString() {
            string typeName = GetType().Name;

            if (Host != null) {
                // The host comes first so a policy can be told apart from other hosts' policies.
                return Host + ": " + typeName;
            }

            return typeName + " (no host for EditPolicy set)";
        }
        #endregion
    }
}
