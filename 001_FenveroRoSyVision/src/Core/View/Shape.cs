using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvero.RoSyVision.Core.View
{
	/// <summary>
	/// Outlined and filled figure whose line style lives on one lazily created Pen. While disabled
	/// it is drawn twice to give an engraved look.
	/// </summary>
	public abstract class Shape : Figure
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
		protected float lineWidth;

		/// <summary>
		/// The pen used to draw the outline of the shape.
		/// </summary>
		private Pen pen;

		/// <summary>
		/// The degree of anti aliasing used when painting the shape.
		/// </summary>
		private SmoothingMode? smoothingMode;

		/// <summary>
		/// The default value for the smoothing mode.
		/// </summary>
		private static SmoothingMode? defaultSmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		
		/// <summary>
		/// The smoothing mode is copied from DefaultSmoothingMode here, so changing the default
		/// later affects only shapes created afterwards.
		/// </summary>
		public Shape()
		{
			IsOpaque = false;
			SmoothingMode = DefaultSmoothingMode;
		}

		/// <summary>
		/// A "default smoothing mode" that should be used by new shapes (i.e. it
		/// enables us to change all shape types easily in test programs)
		/// </summary>
		public static SmoothingMode? DefaultSmoothingMode
		{
			// Static and shared by every shape type; null makes new shapes leave the graphics'
			// smoothing mode untouched.
			get { return defaultSmoothingMode; }
			set { defaultSmoothingMode = value; }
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
					// The initial black is never drawn with: PaintFigure sets the pen colour
					// before every fill or outline.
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
				// Unlike Fill and Outline, this repaints on every assignment, even when the value
				// is unchanged, including the one in the constructor.
				smoothingMode = value;
				Repaint();
			}
		}

		/// <summary>
		/// The width of the pen to draw the outline of the shape (line), in pixels.
		/// </summary>
		public virtual double LineWidth
		{
			// Stored on the pen as a float, so the double set here comes back narrowed.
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
				// Reports the end cap only; once StartCap has been set on its own, this may differ
				// from the start cap.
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
		/// Paints this shape, including outline and background/interior if so requested
		/// </summary>
		/// <param name="graphics">Graphics device to use for painting</param>
		protected override void PaintFigure(Graphics graphics)
		{
			// The mode is set on the caller's graphics and not restored, so it stays in effect for
			// whatever is drawn later. Null keeps whatever mode the graphics already has.
			if (smoothingMode != null)
			{
				graphics.SmoothingMode = (SmoothingMode) smoothingMode;
			}
			base.PaintFigure(graphics);
			
			if (!IsEnabled)
			{
				// If this shape is disabled, paint it twice - once offset in lighter
				// colour, and once in darker colour. This gives an engraved effect
				graphics.TranslateTransform(1, 1);
				// Only the pen colour changes between the two passes; the colour FillShape uses is
				// up to the subclass.
				Pen.Color = SystemColors.ButtonHighlight;
				if (fill)
				{
					FillShape(graphics);
				}
				if (outline)
				{
					OutlineShape(graphics);
				}
				// Set before translating back, so the shared fill and outline calls below draw the
				// dark pass at the original position.
				Pen.Color = SystemColors.ButtonShadow;
				// Must exactly undo the translate above, or all later drawing on this graphics is
				// shifted by a pixel. If FillShape or OutlineShape throws, the offset stays.
				graphics.TranslateTransform(-1, -1);
			}
			else
			{
				// Set the colour of the pen used to paint the shape to the foreground color
				Pen.Color = ForegroundColorValue;
			}
			// Fill goes first so the outline is drawn on top of it.
			if (fill)
			{
				FillShape(graphics);
			}
			if (outline)
			{
				OutlineShape(graphics);
			}
		}
		/// <summary>
		/// Called only from PaintFigure, after the pen colour is set. While disabled it is called
		/// twice per paint, the first time under a one-pixel offset.
		/// </summary>
		protected abstract void OutlineShape(Graphics graphics);

		protected abstract void FillShape(Graphics graphics);

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (pen != null)
				{
					pen.Dispose();
					// Cleared so a later read of Pen creates a fresh pen instead of returning a
					// disposed one.
					pen = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
