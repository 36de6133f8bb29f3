/*
 * Checks view behaviour with xUnit facts: a layered pane at scale 2, an XY layout, a thumbnail
 * painted into a bitmap, and polyline bounds. Each fact builds its own figures, so the facts share
 * no state. CreatePane lays out the pane before any figure is added. The tests then read layer
 * bounds, hit results and coordinate translations through the scale.
 */
using System.Drawing;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Layers;
using Fenvero.RoSyVision.Core.View.Layouts;
using Fenvero.RoSyVision.Core.View.Parts;
using Fenvero.RoSyVision.Core.View.Shapes;
using Fenvero.RoSyVision.Model.Geometry;
using ModelPoint = Fenvero.RoSyVision.Model.Impl.Geometry.Point;
using Xunit;

namespace RoSyVision.Tests
{
    public class ViewLayersTests
    {
        /// <summary>The zoomed layers of ScalableRootEditPart: a pane at scale 2 holding a
        /// primary layer with one figure and a disabled feedback layer above it.</summary>
        private static ScalableLayeredPane CreatePane(out Layer primary, out IFigure figure, out FeedbackLayer feedback)
        {
            var pane = new ScalableLayeredPane { Scale = 2, Bounds = new RectangleF(0, 0, 200, 200) };
            primary = new Layer();
            feedback = new FeedbackLayer();
            pane.Add(primary, "Primary Layer");
            pane.Add(feedback, "Scaled Feedback Layer");
            // Layout runs here, while both layers are still empty; the later figure additions do
            // not change the layer bounds asserted in the tests.
            pane.Validate();
            figure = new RectangleFigure { Bounds = new RectangleF(40, 40, 10, 10) };
            primary.Add(figure);
            feedback.Add(new RectangleFigure { Bounds = new RectangleF(40, 40, 10, 10) });
            return pane;
        }

        [Fact]
        public void ScaledPaneHitsAndTranslatesThroughItsScale()
        {
            Layer primary; IFigure figure; FeedbackLayer feedback;
            var pane = CreatePane(out primary, out figure, out feedback);

            // The stack layout gives each layer the client area, which is the bounds / scale.
            Assert.Equal(new RectangleF(0, 0, 100, 100), primary.Bounds);
            Assert.Same(primary, pane.GetLayer("Primary Layer"));
            Assert.Null(pane.GetLayer("Grid Layer"));
            // (90,90) / 2 lies in the figure; the disabled feedback layer on top lets it through.
            Assert.Same(figure, pane.FindFigureAt(90, 90));
            // Transparent layers never return themselves.
            Assert.Null(pane.FindFigureAt(30, 30));
            // Going to absolute coordinates multiplies by the scale, so (40,40,10,10) becomes
            // (80,80,20,20). TranslateToRelative divides by it instead, so the same rectangle
            // gives (20,20,5,5).
            Assert.Equal(new RectangleF(80, 80, 20, 20), figure.TranslateToAbsolute(figure.Bounds));
            Assert.Equal(new RectangleF(20, 20, 5, 5), figure.TranslateToRelative(new RectangleF(40, 40, 10, 10)));
        }

        [Fact]
        public void ScaledPanePreferredSizeIsTheLayersTimesTheScale()
        {
            Layer primary; IFigure figure; FeedbackLayer feedback;
            var pane = CreatePane(out primary, out figure, out feedback);
            primary.PreferredSize = new SizeF(150, 30);

            // The feedback layer only counts with its figures (50 x 50 from the origin).
            Assert.Equal(new SizeF(50, 50), feedback.PreferredSize);
            // The larger width, 150 from the primary layer, and the larger height, 50 from the
            // feedback layer, give 150 x 50; times scale 2 this is 300 x 100.
            Assert.Equal(new SizeF(300, 100), pane.PreferredSize);
        }

        [Fact]
        public void XYLayoutPlacesConstrainedChildrenInTheClientArea()
        {
            var container = new Figure { Bounds = new RectangleF(10, 20, 300, 300), LayoutManager = new XYLayout() };
            var placed = new Figure { PreferredSize = new SizeF(7, 8) };
            var free = new Figure { Bounds = new RectangleF(1, 2, 3, 4) };
            // A width of -1 in the constraint falls back to the child's preferred width of 7,
            // while the height of 30 is kept. The position is offset by the container origin
            // (10,20), giving (15,25).
            container.Add(placed, new RectangleF(5, 5, -1, 30));
            container.Add(free);
            container.Validate();

            Assert.Equal(new RectangleF(15, 25, 7, 30), placed.Bounds);
            Assert.Equal(new RectangleF(1, 2, 3, 4), free.Bounds);
            // The preferred size reaches the far corner of the constraint, measured from the
            // client origin: 5 + 7 = 12 wide and 5 + 30 = 35 high.
            Assert.Equal(new SizeF(12, 35), container.PreferredSize);
        }

        [Fact]
        public void ThumbnailPaintsTheSourceScaledKeepingItsAspectRatio()
        {
            var source = new Figure { Bounds = new RectangleF(100, 100, 1000, 500), IsOpaque = true, BackgroundColor = Color.Red };
            var thumbnail = new Thumbnail(source) { Bounds = new RectangleF(0, 0, 200, 200) };

            // Fitting 1000 x 500 into 200 x 200 while keeping the 2:1 ratio gives 200 x 100.
            Assert.Equal(new SizeF(200, 100), thumbnail.PreferredSize);
            using (var bitmap = new Bitmap(200, 200))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                thumbnail.Paint(graphics);
                // Pixel (100,50) lies inside the painted 200 x 100 area, so it is red. Pixel
                // (100,150) lies below that area, where the white clear still shows.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 150).ToArgb());
            }
        }

        [Fact]
        public void PointListBoundsFollowPointsAndLineWidth()
        {
            var polyline = new Polyline { Points = new IPoint[] { new ModelPoint(0, 0), new ModelPoint(10, 20) }, LineWidth = 4 };
            // Half the line width, 2, pads each side of the points' box (0,0)-(10,20). That gives
            // x from -2 to 12 and y from -2 to 22, so the size is 14 x 24.
            Assert.Equal(new RectangleF(-2, -2, 14, 24), polyline.Bounds);
        }
    }
}
