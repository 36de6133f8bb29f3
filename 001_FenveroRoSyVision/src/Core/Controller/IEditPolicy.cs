using Fenvero.RoSyVision.Core.Controller.Command;
using Fenvero.RoSyVision.Core.Controller.Requests;

namespace Fenvero.RoSyVision.Core.Controller {
    /// <summary>
    /// An edit policy attached to an edit part that handles requests.
    /// </summary>
    public interface IEditPolicy {
        /// <summary>
        /// Gets or sets the edit part to which this policy is attached.
        /// </summary>
        IEditPart Host { get; set; }

        /// <summary>
        /// Called when the edit policy is activated.
        /// </summary>
        void Activate();

        /// <summary>
        /// Called when the edit policy is being deactivated.
        /// </summary>
        void Deactivate();

        /// <summary>
        /// Shows feedback for the given request. The result may be shown on the figure
        /// of the host edit part or somewhere else.
        /// </summary>
        /// <param name="request"></param>
        void ShowSourceFeedback(IRequest request);

        /// <summary>
        /// Erases feedback for the given request.
        /// </summary>
        /// <param name="request"></param>
        void EraseSourceFeedback(IRequest request);

        /// <summary>
        /// Shows feedback on the figure of the target edit part.
        /// </summary>
        /// <param name="request"></param>
        void ShowTargetFeedback(IRequest request);

        /// <summary>
        /// Erases feedback on the target edit part figure.
        /// </summary>
        /// <param name="request"></param>
        void EraseTargetFeedback(IRequest request);
        
        /// <summary>
        /// Returns a command for the request.
        /// </summary>
        /// <param name="request"></param>
        /// <returns>A command that can operate on the request.</returns>
        ICommand GetCommand(IRequest request);

        /// <summary>
        /// Gets the target edit part associated with the request.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        IEditPart GetTargetEditPart(IRequest request);

        /// <summary>
        /// Returns true if this policy can handle the request. IEditPart.UnderstandsRequest is
        /// documented as consulting its edit policies, so the value returned here affects the
        /// host's answer as well.
        /// </summary>
        bool UnderstandsRequest(IRequest request);
    }
}
