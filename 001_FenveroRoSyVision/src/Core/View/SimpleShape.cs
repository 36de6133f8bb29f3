using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvero.RoSyVision.Core.View
{
	/// <summary>
	/// SimpleFigure counterpart of Shape, with the same line-style properties on one lazily created
	/// Pen. It has no disabled look and no default smoothing mode, so the graphics' mode is kept
	/// unless one is set.
	/// </summary>
	public abstract class SimpleShape : SimpleFigure
	{
		/// <summary>
		/// Specifies whether the interior of the shape should be painted/filled.
		/// </summary>
		private bool fill = true;
		
		/// <summary>
		/// Specifies whether the outline of the shape should be drawn
		/// </summary>
		private bool outline = true;

		/// <summary>
		/// The width of the pen used to draw the outline of the shape, in pixels.
		/// </summary>
		protected double lineWidth = 1.0;

		/// <summary>
		/// The pen used to draw the outline of the shape.
		/// </summary>
		private Pen pen;

		/// <summary>
		/// The degree of anti aliasing used when painting the shape.
		/// </summary>
		private SmoothingMode? smoothingMode;

		public SimpleShape() 
		{
			// Shapes paint only their fill and outline; the background in their area is not
			// painted.
			IsOpaque = false;
		}

		/// <summary>
		/// Specifies whether the interior of the shape should be filled.
		/// </summary>
		public virtual bool Fill
		{
			get { return fill;}
			set
			{
				if (fill != value)
				{
					fill = value;
					Repaint();
				}
			}
		}
		
		/// <summary>
		/// Specifies whether the outline of the shape should be drawn
		/// </summary>
		public virtual bool Outline
		{
			get { return outline; }
			set
			{
				if (outline != value)
				{
					outline = value;
					Repaint();
				}
			}
		}

		/// <summary>
		/// The pen used to draw the outline of the shape
		/// </summary>
		public virtual Pen Pen
		{
			get
			{
				if (pen == null)
				{
					// Black is never drawn with: PaintFigure sets the foreground colour before
					// fill and outline.
					pen = new Pen(Color.Black, 1);
				}
				return pen;
			}
		}

		/// <summary>
		/// The degree of anti aliasing used when painting the shape
		/// </summary>
		public virtual SmoothingMode? SmoothingMode
		{
			get
			{
				return smoothingMode;
			}
			set
			{
				smoothingMode = value;
				Repaint();
			}
		}

		/// <summary>
		/// The width of the pen to draw the outline of the shape (line), in pixels.
		/// </summary>
		public virtual double LineWidth
		{
			// Read back from the pen, so the value is narrowed to float; for example, 0.1 comes
			// back as the nearest float.
			get { return Pen.Width; }
			set
			{
				Pen.Width = (float)value;
				Repaint();
			}
		}

		/// <summary>
		/// The join type of lines on the shape
		/// </summary>
		public virtual LineJoin LineJoin
		{
			get { return Pen.LineJoin; }
			set
			{
				Pen.LineJoin = value;
				Repaint();
			}
		}

		/// <summary>
		/// The cap type (end style) of lines on the shape (same for start and end cap)
		/// </summary>
		public virtual LineCap LineCap
		{
			get
			{
				return Pen.EndCap;
			}
			set
			{
				Pen.StartCap = value;
				Pen.EndCap = value;
				Repaint();
			}
		}

		/// <summary>
		/// The cap type (end style) for the beginning of lines on the shape
		/// </summary>
		public virtual LineCap StartCap
		{
			get { return Pen.StartCap; }
			set
			{
				Pen.StartCap = value;
				Repaint();
			}
		}

		/// <summary>
		/// The cap type (end style) for the end of lines on the shape
		/// </summary>
		public virtual LineCap EndCap
		{
			get { return Pen.EndCap; }
			set
			{
				Pen.EndCap = value;
				Repaint();
			}
		}

		/// <summary>
		/// The dash pattern of lines on the shape (null for solid lines)
		/// </summary>
		public virtual float[] DashPattern
		{
			get
			{
				return Pen.DashPattern;
			}
			set
			{
				// The pen takes no null or empty pattern; a solid style stands for it.
				if (value == null || value.Length == 0)
				{
					Pen.DashStyle = DashStyle.Solid;
				}
				else
				{
					Pen.DashPattern = value;
				}
				Repaint();
			}
		}

		/// <summary>
		/// The dash pattern offset of lines on the shape
		/// </summary>
		public virtual float DashOffset
		{
			get
			{
				return Pen.DashOffset;
			}
			set
			{
				Pen.DashOffset = value;
				Repaint();
			}
		}

		/// <summary>
		/// The miter limit of lines on the shape (if using a miter line joint)
		/// </summary>
		public virtual float LineMiterLimit
		{
			get { return Pen.MiterLimit; }
			set
			{
				Pen.MiterLimit = value;
				Repaint();
			}
		}

		/// <summary>
		/// Override ensures that line width is set correctly on the foreground pen.
		/// </summary>
		/// <returns>The foreground pen, with correct line width</returns>
		protected override Pen CreateForegroundPen()
		{
			// Reading LineWidth also creates Pen if needed. Lines drawn with ForegroundPen then
			// match the outline thickness; for example, LineWidth 3 gives a 3-pixel ForegroundPen.
			Pen pen = base.CreateForegroundPen();
			pen.Width = (float) LineWidth;
			return pen;
		}
		
		/// <summary>
		/// Paints this shape, including outline and background/interior if so requested
		/// </summary>
		/// <param name="graphics">Graphics device to use for painting</param>
		protected override void PaintFigure(Graphics graphics)
		{
			if (smoothingMode != null)
			{
				// As in Shape, the mode is set on the caller's graphics and not restored
				// afterwards.
				graphics.SmoothingMode = (SmoothingMode) smoothingMode;
			}
			base.PaintFigure(graphics);
			
			// Set the colour of the pen used to paint the shape to the foreground color
			Pen.Color = ForegroundColorValue;
			
			// Fill goes first so the outline is drawn on top of it.
			if (fill)
			{
				PaintFill(graphics);
			}
			if (outline)
			{
				PaintOutline(graphics);
			}
		}

		private void PaintFill(Graphics graphics)
		{
			FillShape(graphics);
		}

		private void PaintOutline(Graphics graphics)
		{
			OutlineShape(graphics);
		}

		protected abstract void OutlineShape(Graphics graphics);

		protected abstract void FillShape(Graphics graphics);

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (pen != null)
				{
					pen.Dispose();
					// Pen is not one of the paint-time pens, so it survives each Paint and is
					// freed only here. The base then frees the cached pens and brushes.
					pen = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
