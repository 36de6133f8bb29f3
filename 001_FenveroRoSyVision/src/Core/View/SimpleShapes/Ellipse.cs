using System;
using System.Drawing;

using Fenvero.RoSyVision.WinForms.Model.Geometry;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Core.View.SimpleShapes
{
	///<summary>Draws a simple ellipse using the values supplied as its encapsulating
	///rectangle.</summary>
	public class Ellipse : SimpleShape
	{
		public Ellipse()
		{
		}
		
		
		///<summary>Gets or sets the rectangle encapsulating the ellipse.</summary>
		public IRectangle Bounds {
			get { return bounds.ToIRectangle(); }
			set {
				Erase();
				bounds = value.ToRectangleF();
				Repaint();
			}
		}
		
		private RectangleF bounds;
		
		/// <inheritdoc />
		protected override void FillShape(Graphics graphics) {
			graphics.FillEllipse(BackgroundBrush, bounds);
		}

        ///<inheritdoc />
		protected override void OutlineShape(Graphics graphics) {
			// A filled ellipse with the same foreground and background would show no outline, so
			// drawing it is skipped.
			if (Fill && BackgroundColor == ForegroundColor)
				return;
			// Shrinks by half the stroke, at least half a pixel, so the stroke stays inside the
			// bounds, e.g. width 4 inflates by -2.
			float outset = (float) (Math.Max(1, LineWidth) / -2);
			RectangleF ellipseBounds = bounds;
			ellipseBounds.Inflate(outset, outset);
			graphics.DrawEllipse(Pen, ellipseBounds);
		}
	}
}
