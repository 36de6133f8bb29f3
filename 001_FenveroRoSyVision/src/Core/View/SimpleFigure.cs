using System;
using System.Collections.Generic;
using System.Drawing;
using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.Util.Logging;
using MethodBase = System.Reflection.MethodBase;

namespace Fenvero.RoSyVision.Core.View
{
	/// <summary>
	/// Lightweight figure that falls back on its parent for colours and font. It frees the pens and
	/// brushes it creates at the end of every Paint, so each paint builds them from the current
	/// colours.
	/// </summary>
	public class SimpleFigure : ISimpleFigure, IDisposable
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The parent Figure of this figure, or null if there is no parent.
		/// </summary>
		private IFigure parent;

		/// <summary>
		/// The background color of this figure, or null if the color of the parent
		/// should be used instead.
		/// </summary>
		private Color? backgroundColor;

		/// <summary>
		/// The foreground color of this figure, or null if the color of the parent
		/// should be used instead.
		/// </summary>
		private Color? foregroundColor;

		/// <summary>
		/// The font used to draw text in this figure, or null if the value of the parent 
		/// should be used instead.
		/// </summary>
		private IFont font;

		/// <summary>
		/// Specifies whether the background should be painted in areas in which this figure
		/// is painted.
		/// </summary>
		private bool isOpaque;

		/// <summary>
		/// The pens that have been created while responding to a request to paint this figure.
		/// Created pens will be disposed when the paint method completes.
		/// </summary>
		private IList<Pen> pens;

		/// <summary>
		/// The brushes that have been created while responding to a request to paint this figure.
		/// Created brushes will be disposed when the paint method completes.
		/// </summary>
		private IList<Brush> brushes;

		/// <summary>
		/// The pen used to draw the foreground color of this Figure. This is needed so that
		/// changing the pen's width (ie line thickness) does not affect the color; we would have to 
		/// change the pen color every time (basically what we're doing anyway)
		/// </summary>
		private Pen foregroundPen;

		/// <summary>
		/// The pen used to draw the background color of this Figure.
		/// </summary>
		private Pen backgroundPen;
		
		/// <summary>
		/// Brush used to draw the foreground color of this Figure.
		/// </summary>
		private Brush foregroundBrush;

		/// <summary>
		/// Brush used to draw the background color of this Figure.
		/// </summary>
		private Brush backgroundBrush;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public SimpleFigure()
		{
		}

		/// <summary>
		/// The current background color of this figure. Determines what color will be used
		/// to paint uncovered pixels in figures underneath this figure, if IsOpaque is set
		/// to true. If background color is null and the parent is not null, the background
		/// color of the parent will be returned.
		/// </summary>
		public virtual Color? BackgroundColor
		{
			get
			{
				// A null local colour falls back to the parent, whose own getter may fall back
				// further up. With no parent the result stays null.
				if (backgroundColor == null)
				{
					// If this Figure's background color is not explicitly set but the
					// parent's is, use the parent's
					if (Parent != null)
					{
						return Parent.BackgroundColor;
					}
				}
				return backgroundColor;
			}
			set
			{
				// Assigning the same value does not repaint. Assigning null makes the getter
				// follow the parent again.
				if (backgroundColor != value)
				{
					backgroundColor = value;
					Repaint();
				}
			}
		}

		/// <summary>
		/// Gets the background color of this figure. Determines what color will be used
		/// to paint uncovered pixels in figures underneath this figure, if IsOpaque is set
		/// to true. Unlike BackgroundColor, no null values will be returned (transparent
		/// will be returned in place of null).
		/// </summary>
		public virtual Color BackgroundColorValue
		{
			get
			{
				// Goes through the virtual BackgroundColor, so the parent fallback applies. For
				// example, no local colour and no parent gives Transparent.
				Color? backgroundColor = BackgroundColor;
				if (backgroundColor != null)
					return (Color) backgroundColor;
				else
					return Color.Transparent;
			}
		}

		/// <summary>
		/// The foreground color of this figure. This is the color that the actual
		/// content of this figure (other than the background) will be painted. If the
		/// foregroundColor value is not set and the parent is not null, the foreground
		/// color of the parent will be returned.
		/// </summary>
		public virtual Color? ForegroundColor
		{
			get
			{
				if (foregroundColor == null)
				{
					// If this Figure's foreground color is not explicitly set but the
					// parent's is, use the parent's
					if (Parent != null)
					{
						return Parent.ForegroundColor;
					}
				}
				return foregroundColor;
			}
			set
			{
				if (foregroundColor != value)
				{
					foregroundColor = value;
					Repaint();
				}
			}
		}

		/// <summary>
		/// Gets the foreground color of this figure. This is the color that the actual
		/// content of this figure (other than the background) will be painted. The nullablity
		/// of the ForegroundColor property is abstracted away here - no null values will be
		/// returned (transparent will be returned in place of null)
		/// </summary>
		public virtual Color ForegroundColorValue
		{
			get
			{
				Color? foregroundColor = ForegroundColor;
				if (foregroundColor != null)
					return (Color) foregroundColor;
				else
					return Color.Transparent;
			}
		}

		/// <summary>
		/// The current font of this figure. This specifies the font that will be used when
		/// drawing text in this figure. And if the font of this figure is not explicitly set
		/// but the parent non null, the parent's font will be used.
		/// </summary>
		public virtual IFont Font
		{
			get
			{
				if (font == null && Parent != null)
				{
					return Parent.Font;
				}
				return font;
			}
			set
			{
				// IFont is compared by reference, so assigning a different but equal font still
				// repaints.
				if (font != value)
				{
					font = value;
					Repaint();
				}
			}
		}
		
		/// <summary>
		/// The background color of this figure, determining what color will be used
		/// to paint uncovered pixels in figures underneath this figure, assuming that
		/// IsOpaque is set to true. This value is determined entirely by this figure
		/// (not its parent) whereas BackgroundColor might reference the parent.
		/// </summary>
		public virtual Color? LocalBackgroundColor
		{
			get { return backgroundColor; }
		}

		/// <summary>
		/// The foreground color of this figure. This is the color that the actual
		/// content of this figure (other than the background) will be painted. This 
		/// value is determined entirely by this figure (not its parent) whereas 
		/// ForegroundColor might reference the parent.
		/// </summary>
		public virtual Color? LocalForegroundColor
		{
			get { return foregroundColor; }
		}

		/// <summary>
		/// The current font of this figure specifies the font that will be used when
		/// drawing text in this figure. This value is determined entirely by a figure itself
		/// (not its parent) whereas Font might reference the parent.
		/// </summary>
		protected virtual IFont LocalFont
		{
			get { return font; }
		}

		/// <summary>
		/// The parent Figure of this figure, or null if there is no parent.
		/// </summary>
		public virtual IFigure Parent
		{
			get
			{
				return parent;
			}
			
			set
			{
				parent = value;
			}
		}

		/// <summary>
		/// Specifies whether the background should be painted in areas in which this figure
		/// is painted.
		/// </summary>
		public virtual bool IsOpaque
		{
			get
			{
				return isOpaque;
			}
			set
			{
				// Compares through the virtual getter, so an override of IsOpaque decides whether
				// a repaint happens.
				if (IsOpaque != value)
				{
					isOpaque = value;
					Repaint();
				}
			}
		}

		/// <summary>
		/// Paint this figure by delegating to the PaintFigure method. Subclasses should override
		/// PaintFigure to paint themselves rather than Paint, so pens and brushes can be
		/// disposed properly in cases where this class is subclassed.
		/// </summary>
		/// <param name="graphics">The graphics device used to paint the figure.</param>
		public virtual void Paint(Graphics graphics)
		{
			// Disposal comes after PaintFigure, so pens and brushes fetched during painting stay
			// valid until it returns. If PaintFigure throws, they live on until the next completed
			// Paint or Dispose.
			PaintFigure(graphics);
			DisposePens();
			DisposeBrushes();
		}
		
		/// <summary>
		/// Paints this figure using the supplied graphics object. Override this method if you
		/// want to paint this figure's content.
		/// </summary>
		/// <param name="graphics">The graphics device to paint the hosted simple figure into.</param>
		protected virtual void PaintFigure(Graphics graphics)
		{
		}

		/// <summary>
		/// Informs the parent Figure, if any, that this figure needs to be repainted.
		/// Call this method when you want to inform the parent Figure that a portion of the view  
		/// needs to be re-painted because the values that determine component painting have changed.
		/// </summary>
		public virtual void Repaint()
		{
			// Parent is held as IFigure but must also implement ISimpleFigure, or this cast throws
			// InvalidCastException.
			if (Parent != null)
			{
				((ISimpleFigure)Parent).Repaint();
			}
		}

		/// <summary>
		/// Erases the contents of the view in area of this figure. Use this method when the
		/// SimpleFigure position or size has changed without repainting necessarily being
		/// performed straight away. (i.e. anytime that bounds have changed) This method asks
		/// the parent Figure, if available, to repaint.
		/// </summary>
		public virtual void Erase()
		{
			// Sends the same request as Repaint, with the same requirement that Parent implement
			// ISimpleFigure.
			if (Parent != null)
			{
				((ISimpleFigure)Parent).Repaint();
			}
		}

		/// <summary>
		/// Creates a new pen with the ForegroundColorValue. This is used by outline fill shapes
		/// </summary>
		protected virtual Pen CreateForegroundPen()
		{
			// The colour is read once, at creation. ForegroundColorValue gives Transparent when
			// neither this figure nor any parent sets one.
			return new Pen(ForegroundColorValue);
		}

		/// <summary>
		/// A pen using the foreground color of this Figure to draw fills (and line pen), etc.
		/// This instance will be disposed after paint is completed on this figure.
		/// </summary>
		protected virtual Pen ForegroundPen
		{
			get
			{
				// Cached until DisposePens, so a colour change in the middle of a paint is not
				// seen by this pen until the next paint.
				if (foregroundPen == null)
					foregroundPen = CreateForegroundPen();
				return foregroundPen;
			}
		}

		/// <summary>
		/// A pen using the background color of this figure to draw backgrounds and erase content.
		/// This instance will be disposed after the paint method finishes.
		/// </summary>
		protected virtual Pen BackgroundPen
		{
			get
			{
				if (backgroundPen == null)
					backgroundPen = new Pen(BackgroundColorValue);
				return backgroundPen;
			}
		}

		/// <summary>
		/// The Pens used by this Figure. Note that foreground pen and background pen use different
		/// instances of pens (i.e. these can be used as well)
		/// </summary>
		private IList<Pen> Pens
		{
			get
			{
				if (pens == null)
					pens = new List<Pen> ();
				return pens;
			}
		}

		/// <summary>
		/// Dispose of all pens allocated by this figure (and clear collection)
		/// </summary>
		protected virtual void DisposePens()
		{
			// Afterwards the cached pens are null, and the next access builds new ones from the
			// current colours. Calling this twice does no harm.
			foreach (Pen pen in Pens)
			{
				pen.Dispose();
			}
			Pens.Clear();
			if (foregroundPen != null)
			{
				foregroundPen.Dispose();
				foregroundPen = null;
			}
			if (backgroundPen != null)
			{
				backgroundPen.Dispose();
				backgroundPen = null;
			}
		}
		
		/// <summary>
		/// A brush using the foreground color of this Figure
		/// </summary>
		protected virtual Brush ForegroundBrush
		{
			get
			{
				if (foregroundBrush == null)
					foregroundBrush = new SolidBrush(ForegroundColorValue);
				return foregroundBrush;
			}
		}
		
		/// <summary>
		/// A brush using the background color of this Figure
		/// </summary>
		protected virtual Brush BackgroundBrush
		{
			get
			{
				if (backgroundBrush == null)
					backgroundBrush = new SolidBrush(BackgroundColorValue);
				return backgroundBrush;
			}
		}
		
		/// <summary>
		/// The Brushes used by this Figure
		/// </summary>
		private IList<Brush> Brushes
		{
			get
			{
				if (brushes == null)
					brushes = new List<Brush>();
				return brushes;
			}
		}
		
		/// <summary>
		/// Dispose of the brushes allocated by this figure and clear internal collection
		/// </summary>
		protected virtual void DisposeBrushes()
		{
			// Same rule as DisposePens: cached brushes are reset to null and rebuilt on the next
			// access.
			foreach (Brush brush in Brushes)
			{
				brush.Dispose();
			}
			Brushes.Clear();
			if (foregroundBrush != null)
			{
				foregroundBrush.Dispose();
				foregroundBrush = null;
			}
			if (backgroundBrush != null)
			{
				backgroundBrush.Dispose();
				backgroundBrush = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// The pens and brushes are already freed here, so the finalizer has nothing left to
			// do.
			GC.SuppressFinalize(this);
		}

		~SimpleFigure ()
		{
			// Passes false, so no pens or brushes are touched from the finalizer; they may already
			// have been finalized by then.
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// After this the figure can still paint, since pens and brushes are recreated on
				// demand.
				DisposePens();
				DisposeBrushes();
			}
		}
	}
}
