using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Text;
using Fenvero.RoSyVision.View.Figures;
using Fenvero.RoSyVision.WinForms.Model.Geometry;
using Fenvero.RoSyVision.WinForms.Model.Graphics;

using Point = System.Drawing.PointF;
using Rect = System.Drawing.RectangleF;
using Size = System.Drawing.SizeF;








namespace Fenvero.RoSyVision.Controller {

    /// <summary>
    /// A basic figure factory that may be overridden to create customized
    /// figures. The selection of figures depends solely on the class of the
    /// model, e.g IPolyline always creates a Polyline figure.
    /// </summary>
    public class SimpleFigureFactory : IFigureFactory {
        
        /// <inheritdoc />
        public virtual ISimpleFigure CreateFigure(object model, IFigure parent) {
            ISimpleFigure figure = null;


            // The branches are tested in order and the first matching interface wins, so a model
            // implementing several of these interfaces gets the figure of the earliest branch;
            // reordering changes which figure such a model receives.
            if (model is IPolyline) {
                figure = CreatePolylineFigure((IPolyline)model);
            }
            else if (model is Fenvero.RoSyVision.Model.Elements.IEllipticalArc) {
                figure = CreateEllipticalArcFigure((IEllipticalArc)model);
            }
            else if (model is IDot) {
                figure = CreateDotFigure((IDot)model);
            }
            else if (model is IImageElement) {
                figure = CreateImageFigure((IImageElement)model);
            }
            else if (model is ITextLine) {
                figure = CreateTextFigure((ITextLine)model);
            }
            else if (model is IPolygon) {
                figure = CreatePolygonFigure((IPolygon)model);
            }
            else if (model is IComposedPolygonApproximation) {
                figure = CreateComposedPolygonApproximationFigure(
                    (IComposedPolygonApproximation)model);
            }
            else if (model is IMultiplePolygonApproximation) {
                figure = CreatePolygonApproximationFigure(
                    (IMultiplePolygonApproximation)model);
            }


            // A model of none of the listed types yields null, and no parent is assigned.
            if (figure != null) {
                figure.Parent = parent;
            }

            return figure;
        }

        /// <summary>
        /// Initializes a geometric figure.
        /// </summary>
        /// <param name="figure">The figure to initialize.</param>
        /// <param name="model">The model of the figure.</param>
        protected virtual void InitGeometricFigure(ISimpleFigure figure, 
            IGeometricElement model) {

            figure.ForegroundColor = model.ForegroundColor.ToColor();
            figure.BackgroundColor = model.BackgroundColor.ToColor();

            // Only SimpleShape and Shape carry smoothing mode and line width; other figures get
            // just the two colors.
            var figureShape = figure as SimpleShape;
            var shape = figure as Shape;

            if (shape != null || figureShape != null) {
                SmoothingMode? smoothingMode = null;
                // A per-type setting such as "Figures_Polyline_SmoothingMode" overrides the
                // general one; the name comes from the runtime type, so a subclass needs its own
                // setting.
                String figureSmoothingModePropertyName =
                    "Figures_" + figure.GetType().Name + "_SmoothingMode";

                Object figureSmoothingModeObject = null;

                // The property lookup guards against settings that do not define this per-type
                // entry, and the type test ignores a value of any other type.
                if (Settings.Default.Properties[figureSmoothingModePropertyName] != null) {
                    figureSmoothingModeObject = Settings.Default[figureSmoothingModePropertyName];
                    
                    if (figureSmoothingModeObject != null &&
                        figureSmoothingModeObject is SmoothingMode) {
                        smoothingMode = (SmoothingMode)figureSmoothingModeObject;
                    }
                }

                // Falls back to the general setting when the per-type one is absent or not a
                // SmoothingMode.
                if (!smoothingMode.HasValue) {
                    smoothingMode = Settings.Default.Figures_SmoothingMode;
                }

                if (shape != null) {
                    shape.SmoothingMode = smoothingMode;
                }
                else {
                    figureShape.SmoothingMode = smoothingMode;
                }

                // Line width is copied only from models that are shapes; other models keep the
                // figure's default width.
                var model2 = model as IShape;

                if (model2 != null) {
                    if (shape != null) {
                        shape.LineWidth = model2.LineWidth;
                    }
                    else {
                        figureShape.LineWidth = model2.LineWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a polyline figure.
        /// </summary>
        /// <param name="polyline">The model of the polyline.</param>
        /// <returns>The created polyline figure.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual ISimpleFigure CreatePolylineFigure(IPolyline polyline) {
            var figure = new Fenvero.RoSyVision.Core.View.Shapes.Polyline();
            InitGeometricFigure(figure, polyline);

            figure.Points = polyline.Points;

            return figure;
        }

        /// <summary>
        /// Creates an elliptical arc figure.
        /// </summary>
        /// <param name="ellipticalArc">The model of the elliptical arc.</param>
        /// <returns>The created elliptical arc figure.</returns>       
        protected virtual ISimpleFigure CreateEllipticalArcFigure(
            IEllipticalArc ellipticalArc) {
            
            var figure = new Fenvero.RoSyVision.Core.View.SimpleShapes.Curve();
            InitGeometricFigure(figure, ellipticalArc);

            figure.Points = ellipticalArc.Points;

            return figure;
        }

        /// <summary>
        /// Creates a dot figure.
        /// </summary>
        /// <param name="dot">The model of the dot.</param>
        /// <returns>The created dot figure.</returns>
        protected virtual ISimpleFigure CreateDotFigure(IDot dot) {
            var figure = new Fenvero.RoSyVision.Core.View.Shapes.Ellipse();
            InitGeometricFigure(figure, dot);

            // The dot is centered on its position; with a size of 4 and a position of (10, 10),
            // the bounds become (8, 8, 4, 4).
            double size = Settings.Default.Figures_Point_Size;
            
            figure.Bounds = new Rect(
                (float)(dot.Position.X - size / 2),
                (float)(dot.Position.Y - size / 2),
                (float)size,
                (float)size);
            figure.Fill = true;
            // A dot is drawn filled in its foreground color, so the background from the model is
            // overridden.
            figure.BackgroundColor = figure.ForegroundColor;

            return figure;
        }

        /// <summary>
        /// Creates an image figure.
        /// </summary>
        /// <param name="image">The model of the image.</param>
        /// <returns>The created image figure.</returns>
        protected virtual ISimpleFigure CreateImageFigure(IImageElement image) {
            var figure = new ImageFigure();
            InitGeometricFigure(figure, image);

            figure.ImageElement = image;
            figure.IsOpaque = image.IsOpaque;

            return figure;
        }

        /// <summary>
        /// Creates a text line figure.
        /// </summary>
        /// <param name="textLine">The model of the text line.</param>
        /// <returns>The created text line figure.</returns>
        protected virtual IFigure CreateTextFigure(ITextLine textLine) {
            var figure = new TextLine();
            InitGeometricFigure(figure, textLine);

            figure.Text = textLine;
            figure.Position = textLine.Position.ToPointF();
            figure.TextSize = textLine.Size.ToSizeF();
            figure.Font = textLine.Font;
            // Text uses its own smoothing setting, set after InitGeometricFigure so it replaces
            // the value chosen there.
            figure.TextRenderingHint = Settings.Default.Figures_Text_TextRenderingHint;
            figure.SmoothingMode = Settings.Default.Figures_Text_SmoothingMode;
            figure.BorderScalingIncrement =
                Settings.Default.Figures_Text_BorderScalingIncrement;

            return figure;
        }

        /// <summary>
        /// Creates a polygon figure.
        /// </summary>
        /// <param name="polygon">The model of the polygon.</param>
        /// <returns>The created polygon figure.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual IFigure CreatePolygonFigure(IPolygon polygon) {
            var figure = new Fenvero.RoSyVision.Core.View.Shapes.Polygon();
            InitGeometricFigure(figure, polygon);
            
            figure.Points = polygon.Points;

            return figure;
        }

        /// <summary>
        /// Initializes a polygon approximation figure. 
        /// </summary>
        /// <param name="figure">The figure to initialize.</param>
        /// <param name="model">The model of the figure.</param>

        protected virtual void InitPolygonFigure(PolygonApproximationFigure figure,
            IMultiplePolygonApproximation model) {

            InitGeometricFigure(figure, model);

            // Approximated areas are filled in the foreground color without an outline, overriding
            // the model's background color.
            figure.BackgroundColor = figure.ForegroundColor;
            figure.Outline = false;
            figure.Element = model;
        }

        /// <summary>
        /// Creates a polygon approximation figure.
        /// </summary>
        /// <param name="polygonApproximation">The model of the polygon approximation.</param>
        /// <returns>The created polygon approximation figure.</returns>
        protected virtual IFigure CreatePolygonApproximationFigure(
            IMultiplePolygonApproximation polygonApproximation) {
            
            var figure = new PolygonApproximationFigure();
            InitPolygonFigure(figure, polygonApproximation);

            return figure;
        }

        /// <summary>
        /// Creates a polygon approximation figure from a composed polygon approximation.
        /// </summary>
        /// <param name="polygonApproximation">The model of the
        /// composed polygon approximation.</param>
        /// <returns>The created polygon approximation figure.</returns>
        protected virtual IFigure CreateComposedPolygonApproximationFigure(
            IMultiplePolygonApproximation polygonApproximation) {

            var figure = new Fenvero.RoSyVision.View.Figures.ComposedPolygonApproximationFigure();
            InitPolygonFigure(figure, polygonApproximation);

            return figure;
        }
    }
}
