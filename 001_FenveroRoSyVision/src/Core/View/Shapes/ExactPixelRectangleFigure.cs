/*
 * Draws a rectangle at absolute pixel positions: bounds are translated to absolute coordinates and
 * the graphics transform is cleared before painting.
 */
using System.Drawing;
using System.Reflection;

using Fenvero.Util;
using Fenvero.Util.Logging;
using Fenvero.RoSyVision.Core.View.Geometry;

namespace Fenvero.RoSyVision.Core.View.Shapes
{
    public class ExactPixelRectangleFigure : RectangleFigure
    {
    	protected override RectangleF DrawingBounds {
			get { return base.TranslateToAbsolute(Bounds).ToIncludingRectangle(); }
    	}

    	///<inheritdoc />
        protected override void PaintFigure(Graphics graphics) {
        	log.Debug("Paint rectangle " + graphics.ClipBounds);
        	// The reset must come before the base paint, or the translated bounds would be offset
        	// a second time.
        	graphics.ResetTransform();
        	base.PaintFigure(graphics);
        }

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
