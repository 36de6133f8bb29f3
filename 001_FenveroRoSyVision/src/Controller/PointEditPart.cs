using Fenvero.RoSyVision.Core.Controller.EditParts;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.View.Figures;
using Fenvero.RoSyVision.WinForms.Model.Graphics;
using Fenvero.Util;

using Point = System.Drawing.PointF;
using Rect = System.Drawing.RectangleF;


namespace Fenvero.RoSyVision.Controller {
    /// <summary>
    /// Controls a IDot element, i.e. a Point on a plate.
    /// </summary>
    public class PointEditPart : AbstractGraphicalEditPart {


        /// <summary>
        /// The model of this PointEditPart.
        /// </summary>
        protected IDot Point {
            // The cast throws if the model is not an IDot.
            get { return (IDot)Model; }
        }


        /// <inheritdoc />
        protected override void CreateEditPolicies() {
        }

        /// <inheritdoc />
        protected override IFigure CreateFigure() {
            var figure = new Fenvero.RoSyVision.Core.View.Shapes.Ellipse();

            int diameter = 5;
            
            figure.Bounds = RectangleHelper.ToSurroundingRectangle(
                new Rect((float)Point.Position.X - diameter / 2f,
                    (float)Point.Position.Y - diameter / 2f,
                    diameter,
                    diameter));
            
            // This assignment replaces the rounded bounds computed above with exact ones, still
            // centered on the point's position.
            figure.Bounds = new Rect((float)Point.Position.X - diameter / 2f,
                    (float)Point.Position.Y - diameter / 2f,
                    5,
                    5);

            figure.Fill = true;
            figure.SmoothingMode =
                System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The dot is filled with the model's foreground color.
            figure.BackgroundColor = GraphicsConverter.ToColor(Point.ForegroundColor);

            return figure;
        }
    }
}
