namespace Fenvero.RoSyVision.Core.Controller.EditPolicies {

    using Requests;
    using View;

    /// <summary>
    /// An <see cref="IEditPolicy"/> that enables feedback on graphical edit parts.
    /// </summary>
    public abstract class AbstractHighlightEditPolicy : GraphicalEditPolicy {
        /// <summary>
        /// Made lazily by CreateFeedbackFigure and reused for each show.
        /// </summary>
        private IFigure feedbackFigure;
        private bool isFeedbackShown;


        /// <summary>
        ///   The figure used to provide feedback.
        /// </summary>
        protected IFigure FeedbackFigure {
            get {
                if (feedbackFigure == null) {
                    feedbackFigure = CreateFeedbackFigure();
                }

                return feedbackFigure;
            }
        }



        public override IEditPart GetTargetEditPart(IRequest request) {
            return "highlight".Equals(request.Type) ? Host : null;
        }


        public override void ShowTargetFeedback(IRequest request) {
            if (!"highlight".Equals(request.Type)) {
                return;
            }

            // Adding the same figure to the feedback layer twice is avoided.
            if (isFeedbackShown) {
                return;
            }

            IFigure figure = FeedbackFigure;
            AddFeedback(figure);

            isFeedbackShown = true;
            // Scrolls or zooms the viewer so the highlighted part can be seen.
            Host.Viewer.Reveal(Host);
        }

        public override void EraseTargetFeedback(IRequest request) {
            if (!"highlight".Equals(request.Type)) {
                return;
            }

            EraseTargetFeedback();
        }

        /// <summary>
        ///   Erases target feedback for all request types.
        /// </summary>
        protected void EraseTargetFeedback() {
            if (!isFeedbackShown) {
                return;
            }

            // Checked in case the figure was never created.
            if (feedbackFigure != null) {
                RemoveFeedback(feedbackFigure);
            }
            isFeedbackShown = false;
        }

        /// <summary>
        ///   Creates a figure to be used for feedback.
        /// </summary>
        /// <returns>the newly created feedback figure</returns>
        protected abstract IFigure CreateFeedbackFigure();
    }
}
