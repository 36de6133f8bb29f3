/*
 * Fills and outlines a rectangle, shifting it by half a pixel and pulling the outline in by half
 * the line width.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvero.RoSyVision.Core.View.Shapes
{
    public class RectangleFigure : Shape
    {
    	const float PaintLocationFix = -0.5f;
    	
        public RectangleFigure() {
        	LineCap = LineCap.NoAnchor;
        }
        
        protected virtual RectangleF DrawingBounds {
        	get { return Bounds; }
        }

		///<inheritdoc />
        protected override void FillShape(Graphics graphics) {
        	RectangleF rectangle = DrawingBounds;
        	graphics.FillRectangle(BackgroundBrush, 
        	                       rectangle.X + PaintLocationFix, rectangle.Y + PaintLocationFix, 
        	                       rectangle.Width, rectangle.Height);
        }

		///<inheritdoc />
        protected override void OutlineShape(Graphics graphics) {
        	RectangleF rectangle = DrawingBounds;
            // Insetting by half the width keeps the centered stroke inside the bounds: with width
            // 2, bounds (0,0,10,10) become (1,1,8,8) and are drawn at (0.5,0.5).
            float shrink = (float) (LineWidth / 2);
            rectangle.Inflate(-shrink, -shrink);
            graphics.DrawRectangle(Pen, 
			                       rectangle.X + PaintLocationFix, rectangle.Y + PaintLocationFix, 
			                       rectangle.Width, rectangle.Height);
        }
    }
}
