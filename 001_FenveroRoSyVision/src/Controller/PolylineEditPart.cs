using Fenvero.RoSyVision.Core.Controller.EditParts;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.WinForms.Model.Graphics;


namespace Fenvero.RoSyVision.Controller {
    /// <summary>
    /// Controls a IPolyline element, i.e. a simple line through N points on a plate.
    /// </summary>
    public class PolylineEditPart : AbstractGraphicalEditPart {


        /// <summary>
        /// The model of this PolylineEditPart.
        /// </summary>
        protected IPolyline Polyline {
            // The cast throws if the model is not an IPolyline.
            get { return (IPolyline)Model; }
        }


        /// <inheritdoc />
        protected override void CreateEditPolicies() {
        }

        /// <inheritdoc />
        protected override IFigure CreateFigure() {
            IFigure figure = new Fenvero.RoSyVision.Core.View.Shapes.Polyline {
                Points = Polyline.Points,
                SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.AntiAlias,
                ForegroundColor =
                    GraphicsConverter.ToColor(Polyline.ForegroundColor)
            };

            return figure;
        }
    }
}
