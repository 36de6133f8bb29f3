using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Viewport;

namespace Fenvero.RoSyVision.Core.Controller.EditParts {

    public static class ViewportHelper {

        /// <summary>
        ///   Scans from <see cref="IGraphicalEditPart.Figure">part's Figure</see> up the
        ///   containment chain for a <see cref="ViewportFigure">viewport</see>.
        /// </summary>
        /// <remarks>
        ///   <para>This method stops scanning when a figure returns a null parent
        ///   or if the <see cref="IGraphicalEditPart.ContentPane">root's content pane</see>
        ///   is reached.</para>
        /// </remarks>
        /// <param name="part">the starting EditPart</param>
        /// <returns>the viewport; <see langword="null"/> if not found</returns>
        public static ViewportFigure FindViewport(IGraphicalEditPart part) {
            IFigure figure = null;
            ViewportFigure viewport;

            // Starts at the content pane and climbs parents up to the part's own Figure, which is
            // also checked.
            do {
                if (figure == null) {
                    figure = part.ContentPane;
                }
                else {
                    figure = figure.Parent;
                }

                // A null figure casts to null, so the loop ends and returns null.
                viewport = figure as ViewportFigure;
                if (viewport != null) {
                    return viewport;
                }
            }
            while (figure != null && figure != part.Figure);

            return viewport;
        }
    }
}
