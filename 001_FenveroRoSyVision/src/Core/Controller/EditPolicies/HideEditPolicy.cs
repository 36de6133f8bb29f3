namespace Fenvero.RoSyVision.Core.Controller.EditPolicies {

    using Requests;

    /// <summary>
    /// An <see cref="IEditPolicy"/> that displays "hide" feedback on graphical edit parts.
    /// </summary>
    internal class HideEditPolicy : GraphicalEditPolicy {

        /// <summary>
        /// The visibility before hiding, so erasing restores a figure that was already invisible as
        /// invisible.
        /// </summary>
        private bool originalVisibility;

        /// <summary>
        ///   Indicates whether the feedback is currently shown.
        /// </summary>
        /// <value>true if the feedback is visible.</value>
        public bool IsFeedbackShown { get; private set; }


        public override IEditPart GetTargetEditPart(IRequest request) {
            return "hide".Equals(request.Type) ? Host : null;
        }


        public override void ShowTargetFeedback(IRequest request) {
            // The flag makes a repeated show a no-op, so the saved visibility is not overwritten
            // with false.
            if (!"hide".Equals(request.Type) || IsFeedbackShown) {
                return;
            }

            // deselect before hiding
            if (Host.IsSelected) {
                // Deselect happens before hiding so no selection feedback is left on an invisible
                // figure.
                Host.Viewer.SelectionProvider.Deselect(Host);
            }

            originalVisibility = HostFigure.IsVisible;
            HostFigure.IsVisible = false;
            IsFeedbackShown = true;
        }

        public override void EraseTargetFeedback(IRequest request) {
            if (!"hide".Equals(request.Type) || !IsFeedbackShown) {
                return;
            }

            HostFigure.IsVisible = originalVisibility;
            IsFeedbackShown = false;
        }
    }
}
