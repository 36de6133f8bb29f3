using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Shapes;
using Fenvero.RoSyVision.WinForms.Model.Geometry;


using SDrawing = System.Drawing;


namespace Fenvero.RoSyVision.Controller.EditPolicies {
    /// <summary>
    /// EditPolicy for selection of geometric elements. Cares about the rendering.
    /// </summary>
    public class RectangleSelectionEditPolicy : SelectionEditPolicy {


        private IFigure selectionFigure;

               
        /// <summary>
        /// Get or set the selection figure.
        /// </summary>
        protected IFigure SelectionFigure {
            get {
                if (selectionFigure == null) {
                    // Goes through the setter so the Validating handler is attached to the new
                    // figure.
                    SelectionFigure = CreateSelectionFigure();
                }

                return selectionFigure;
            }
            set {
                // Detaches the handler from the previous figure so it no longer updates the
                // selection.
                if (selectionFigure != null) {
                    selectionFigure.Validating -= OnValidating;
                }

                selectionFigure = value;

                if (selectionFigure != null) {
                    selectionFigure.Validating += OnValidating;
                }
            }
        }



        /// <summary>
        /// Called, when the selection figure is validated. Updates selection figure's
        /// bounds calling UpdateSelection.
        /// </summary>
        /// <param name="source">The selection figure.</param>
        protected void OnValidating(IFigure source) {
            UpdateSelection();
        }

        /// <summary>
        /// Creates the selection figure.
        /// </summary>
        /// <returns>A basic selection figure.</returns>
        protected IFigure CreateSelectionFigure() {

            // Semi-transparent fill, so the selected element stays visible beneath the highlight.
            var figure = new RectangleFigure {
                BackgroundColor = SDrawing.Color.FromArgb(128, 234, 192, 44)
            };


            return figure;
        }
        

        /// <summary>
        /// Calculates the bounds of the selection rectangle (in feedback layer) and sets
        /// the bounds of the selection figure accordingly.
        /// </summary>
        protected virtual void UpdateSelection() {
            IFigure selection = SelectionFigure;
            

            SDrawing.RectangleF bounds;

            var eventEditPart = Host as GeometricElementEditPart;

            if (eventEditPart != null) {
                // For geometric elements the model's bounds are used instead of the figure's
                // bounds.
                bounds = eventEditPart.GeometricElement.Bounds.ToRectangleF();
            }
            else {
                bounds = HostFigure.Bounds;
            }

            // Bounds are converted from the host figure's coordinates to absolute ones and then
            // into the selection figure's coordinate space, since the feedback layer has its own
            // coordinates.
            bounds = HostFigure.TranslateToAbsolute(bounds);
            bounds = selection.TranslateToRelative(bounds);

            selection.Bounds = bounds;
        }

        /// <inheritdoc />
        protected override void ShowSelection() {
            // Removes any existing feedback first, so a new selection figure is created and shown
            // only once.
            HideSelection();

            IFigure selection = SelectionFigure;
            AddFeedback(selection);
        }

        /// <inheritdoc />
        protected override void HideSelection() {
            if (selectionFigure == null) {
                return;
            }

            RemoveFeedback(selectionFigure);
            // The field is cleared directly, bypassing the setter, so the Validating handler stays
            // attached to the discarded figure.
            selectionFigure = null;
        }
    }
}
