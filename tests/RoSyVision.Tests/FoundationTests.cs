/*
 * Checks two foundations. First, that the product assembly embeds its resource strings and that
 * their format placeholders fit the arguments the code passes. Second, that the matrix wrappers
 * compose, invert and scale the way the image code expects.
 */
using System;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Core.Model;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.WinForms.Model.Geometry;
using Xunit;
using ImplPoint = Fenvero.RoSyVision.Model.Impl.Geometry.Point;

namespace RoSyVision.Tests
{
    public class FoundationTests
    {
        /// <summary>
        /// Any type of the product assembly can locate its embedded resources.
        /// </summary>
        private static readonly Assembly Product = typeof(Registry).Assembly;

        [Fact]
        public void ResourcesAreEmbeddedAndFitTheirFormats()
        {
            Assert.Equal("Fit width", new ZoomFitPage(ZoomFitPage.FitModes.FitWidth).DisplayText);
            Assert.Equal("150%", new StaticZoomLevel(1.5).DisplayText);

            var editor = new ResourceManager("Fenvero.RoSyVision.WinForms.Editor.EditorResources", Product);
            Assert.Equal("RoSy - plan.zgd", string.Format(editor.GetString("RoSyControl_Title_EditorInput"), "RoSy", "plan.zgd"));
            Assert.Equal("RoSy", string.Format(editor.GetString("RoSyControl_Title_Empty"), "RoSy"));
            // The position format gives two decimals under the invariant culture, so 12.5 becomes
            // 12.50, and the unknown-position text fills the Y slot.
            string x = 12.5.ToString(editor.GetString("PositionProvider_PositionFormat"), CultureInfo.InvariantCulture);
            Assert.Equal("X: 12.50  Y: -", string.Format(editor.GetString("PositionProvider_LabelTemplate"), x, editor.GetString("PositionProvider_UnknownPosition")));
        }

        [Fact]
        public void ViewMatrixTimesPlacementMapsImageToScreenAndScaleKeepsOffsets()
        {
            // ImageElement.GetImageTransformation: view.Multiply(placement) maps raster pixels to the screen.
            var view = new Matrix(2, 0, 0, -2, 100, 300).ToIMatrix();
            var placement = new Matrix(1, 0, 0, 1, 10, 20).ToIMatrix();
            // The placement moves (0, 0) to (10, 20), and the view maps that to (2·10+100,
            // -2·20+300) = (120, 260).
            IPoint origin = view.Multiply(placement).Transform(new ImplPoint(0, 0));
            Assert.Equal(120, origin.X, 3);
            Assert.Equal(260, origin.Y, 3);

            // Image.CalculateImageBox: the inverted clone maps back, the original stays.
            var screenToView = (IMatrix)view.Clone();
            screenToView.Invert();
            // The inverse maps x to (x-100)/2 and y to (300-y)/2. The corners (100, 100) and (120,
            // 140) therefore give x from 0 to 10 and y from 80 to 100.
            IRectangle box = screenToView.Transform(new Fenvero.RoSyVision.Model.Impl.Geometry.Rectangle(100, 100, 20, 40));
            Assert.Equal(new[] { 0.0, 80, 10, 20 }, new[] { box.X, box.Y, box.Width, box.Height }.Select(v => Math.Round(v, 3)));
            Assert.Equal(100, view.OffsetX, 3);

            // ImageFigure scales the transform and then its offsets itself: 100 becomes 200, not 400.
            view.Scale(2, 2);
            Assert.Equal(4, view.M11, 3);
            Assert.Equal(100, view.OffsetX, 3);
        }
    }
}
