/*
 * Opens the sample drawings through the file classes directly, without a control, and checks
 * bounds, element counts, texts, hit testing and dependents. The constructor registers the
 * geometry and graphics factories in the shared registry before each test, skipping any that are
 * already there.
 */
using System.Linq;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Impl.Geometry;
using Fenvero.RoSyVision.Model.Text;
using Fenvero.RoSyVision.Vellelix;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Xunit;

namespace RoSyVision.Tests
{
    public class VellelixTests
    {
        public VellelixTests()
        {
            Samples.RegisterFactories();
        }

        private static int[] Isns(System.Collections.Generic.IEnumerable<IElement> elements)
        {
            return elements.Select(e => ((Element)e).Isn).ToArray();
        }

        [Fact]
        public void ZgdOpensAndIsWrittenBackOnClose()
        {
            string path = Samples.Copy("page.zgd");
            // The second round opens the file as the first round's Close left it, and must read
            // the same bounds and count.
            for (int round = 0; round < 2; round++)
            {
                VellelixFile file = new VellelixFileFactory().CreateFile(path);
                Assert.IsType<ZgdFile>(file);
                IDocument document = file.Document;
                IRectangle bounds = document.Bounds;
                Assert.Equal(new[] { 0.0, 0, 200, 120 }, new[] { bounds.X, bounds.Y, bounds.Width, bounds.Height });
                Assert.Equal(16, document.GetElements(document.Bounds).Count);
                file.Close();
            }
        }

        [Fact]
        public void TextsPickingAndDependentsComeFromTheDrawing()
        {
            var file = new HandledVellelixFile(Samples.Copy("page.vellelix"), true);
            file.Open();
            try
            {
                IDocument document = file.Document;
                var texts = document.GetElements(document.Bounds).OfType<ITextLine>().ToList();
                Assert.Equal(new[] { "12", "12", "7", "Sheet Demo page" }, texts.Select(t => t.Text));
                Assert.Equal(60, texts[0].Position.X);
                Assert.Equal(80, texts[0].Position.Y);

                // The point (115, 60) hits three overlapping elements, returned as 40, 30, 10; the
                // point (190, 110) hits none.
                Assert.Equal(new[] { 40, 30, 10 }, Isns(document.FindElements(new Point(115, 60))));
                Assert.Empty(document.FindElements(new Point(190, 110)));

                IElement text20 = texts[0];
                // Text 20 depends on 30, 40 and 50, while the first element at (100, 100) has no
                // dependents.
                Assert.Equal(new[] { 30, 40, 50 }, Isns(document.GetDependentElements(new[] { text20 })));
                Assert.Empty(document.GetDependentElements(new[] { document.FindElements(new Point(100, 100)).First() }));
            }
            finally
            {
                file.Close();
            }
        }
    }
}
