namespace Fenvero.RoSyVision.Core.Controller.EditPolicies {
    using Requests;
    using View;
    using View.Layers;

    /// <summary>
    ///   A base edit policy for use in a graphically-based editor.
    /// </summary>
    public abstract class GraphicalEditPolicy : AbstractEditPolicy {

        /// <summary>
        ///   The figure at which feedback should occur.
        /// </summary>
        protected virtual IFigure FeedbackLayer {
            get {
                // Uses the layer key that the root edit parts register; a root without that layer
                // gives null here.
                return GetLayer("Feedback Layer");
            }
        }

        /// <summary>
        ///   The figure for this policy's host.
        /// </summary>
        protected virtual IFigure HostFigure {
            get {
                // Hosts that are not graphical have no figure, so callers get null.
                IGraphicalEditPart graphicalHost = Host as IGraphicalEditPart;
                return graphicalHost == null ? null : graphicalHost.Figure;
            }
        }


        /// <summary>
        ///   Adds the figure to the <see cref="FeedbackLayer"/>. This is a convenience method.
        /// </summary>
        /// <param name="figure">the figure being added</param>
        protected virtual void AddFeedback(IFigure figure) {
            // Throws if FeedbackLayer is null, for example when the root has no "Feedback Layer".
            FeedbackLayer.Add(figure);
        }

        /// <summary>
        ///   Removes the figure from the <see cref="FeedbackLayer"/>. This is a convenience method.
        /// </summary>
        /// <param name="figure">the figure being added</param>
        protected virtual void RemoveFeedback(IFigure figure) {
            FeedbackLayer.Remove(figure);
        }

        /// <summary>
        ///   Retrieves the Layer from the <see cref="ILayerManager">layer manager</see>.
        ///   This is a convenience method.
        /// </summary>
        /// <param name="layer">the layer key</param>
        /// <returns>the figure for that Layer; may be null</returns>
        protected IFigure GetLayer(object layer) {
            // The layer manager is found from the host, so the policy must be installed on an edit
            // part under such a root.
            return Layer.FindLayerManager(Host).GetLayer(layer);
        }

    }
}
