/*
 * Checks that DynamicZoomRange builds its preferred zoom levels as powers of the given factor,
 * kept inside any given bounds, and that GetNextZoom handles a value lying between levels.
 */
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Xunit;

namespace RoSyVision.Tests
{
    public class ZoomRangeTests
    {
        [Fact]
        public void PreferredLevelsStayInsideTheBoundsAndKeepThem()
        {
            var range = new DynamicZoomRange(0.25, 4, 2);
            Assert.Equal(new[] { 0.25, 0.5, 1, 2, 4 }, range.PreferredZoomLevels);
            // 1.5 lies between the levels 1 and 2, yet the result is 3, which is 1.5 times the
            // factor 2.
            Assert.Equal(3, range.GetNextZoom(1.5));
        }

        [Fact]
        public void UnboundedRangeSpreadsLevelsAroundOne()
        {
            var range = new DynamicZoomRange(2) { MaxPreferredZoomLevels = 4 };
            // With no bounds, the four levels are spread around 1: one below it, 1 itself, and two
            // above it.
            Assert.Equal(new[] { 0.5, 1, 2, 4 }, range.PreferredZoomLevels);
        }
    }
}
