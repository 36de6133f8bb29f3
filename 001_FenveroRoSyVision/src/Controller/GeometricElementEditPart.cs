using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditParts;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Controller.EditPolicies;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.WinForms.Model.Geometry;


namespace Fenvero.RoSyVision.Controller {
    /// <summary>
    /// Controls one IGeometricElement; its figure comes from the figure factory the document
    /// edit part hands down.
    /// </summary>
    public class GeometricElementEditPart : AbstractGraphicalEditPart {

        /// <summary>
        /// The factory the figure is made by; set by the parent before the figure is created.
        /// </summary>
        public IFigureFactory FigureFactory { get; set; }

        /// <summary>
        /// The model of this GeometricElementEditPart.
        /// </summary>
        public IGeometricElement GeometricElement {
            get { return (IGeometricElement)Model; }
        }


        /// <inheritdoc />
        protected override void CreateEditPolicies() {
            // Selection is shown as a rectangle around the element's bounds.
            InstallEditPolicy(EditPolicyRoles.SelectionFeedback, new RectangleSelectionEditPolicy());
        }

        /// <inheritdoc />
        /// <summary>
        /// A figure that takes no bounds of its own (texts, images, curves) is placed on the
        /// element's extent in the parent's layout.
        /// </summary>
        protected override void RefreshVisuals() {
            if (Figure.Bounds.IsEmpty && Figure.Parent != null) {
                ((IGraphicalEditPart)Parent).SetLayoutConstraint(this, Figure, GeometricElement.Bounds.ToRectangleF());
            }
        }

        protected override IFigure CreateFigure() {
            ISimpleFigure simpleFigure = FigureFactory.CreateFigure(Model, ((IGraphicalEditPart)Parent).ContentPane);

            IFigure figure = simpleFigure as IFigure;
            if (figure != null) {
                return figure;
            }

            // Lightweight figures are wrapped so the part has a figure in the tree; a model the
            // factory makes no figure for gets an empty one.
            return simpleFigure != null ? new SimpleFigureAdapter(simpleFigure) : new Figure();
        }
    }
}
