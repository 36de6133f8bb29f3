/*
 * Shows one contents figure inside a WinForms ScrollableControl. The control's auto-scroll
 * position becomes the view location, which offsets the client area and the client transformation.
 * Scroll and Paint events from the control raise figure-moved notices. After each validation, the
 * figure's preferred size is pushed into AutoScrollMinSize so the scroll bars match the content.
 * When the contents are smaller than the figure and not scrolled, they are centered.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.View.Layouts;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.View.Viewport
{
    public class ViewportFigure : Figure
    {
        private ScrollableControl control;

        private IFigure view;
        
        private bool contentsTracksHeight;
        
        private bool contentsTracksWidth;

        private Point previousAutoScrollPosition;

        private Size previousAutoScrollSize;

        public ViewportFigure() {
        	LayoutManager = new ViewportLayout();
        }

        public ScrollableControl Control {
        	get { return control; }
        	// Handlers are detached from the old control before the swap, so it stops notifying
        	// this figure. The new control starts with the current Bounds as its scroll size.
        	set {
        		if (control != null) {
        			control.Scroll -= OnControlScroll;
        			control.Paint -= OnControlPaint;
        		}
        		control = value;
        		if (control != null) {
        			control.AutoScrollMinSize = System.Drawing.Size.Round(Bounds.Size);
        		}
        		// Clearing the last-seen position makes the next paint compare against a fresh
        		// baseline.
        		previousAutoScrollPosition = Point.Empty;
        		if (control != null) {
        			control.Scroll += OnControlScroll;
        			control.Paint += OnControlPaint;
        		}
        	}
        }


        public IFigure Contents {
            get { return view; }
            set {
            	// Assigning the same figure again does nothing. Otherwise the old child is removed
            	// before the new one is added.
            	if (view == value) {
                    return;
                }
                if (view != null)
                    Remove(view);
                view = value;
                if (view != null)
                    Add(view);
            }
        }
        
        
        public virtual bool ContentsTracksHeight {
            get { return contentsTracksHeight; }
            set { contentsTracksHeight = value; }
        }

        public virtual bool ContentsTracksWidth {
            get { return contentsTracksWidth; }
            set { contentsTracksWidth = value; }
        }

        private bool centerHorizontal = true;
        
        public virtual bool CenterHorizontal {
        	get { return centerHorizontal; }
        	set {
        		centerHorizontal = value;
        		Repaint();
        	}
        }
        
        private bool centerVertical = true;
        
        public virtual bool CenterVertical {
            get { return centerVertical; }
            set {
            	centerVertical = value;
            	Repaint();
            }
        }
        
        public override bool IsCoordinateSystem {
        	get { return true; }
        }
        
        public Point ViewLocation {
            get {
            	if (control != null) {
	                // WinForms reports AutoScrollPosition as negative offsets, so it is negated:
	                // scrolling 120 pixels down reads (0,-120) and yields (0,120).
	                Point p = control.AutoScrollPosition;
	                
	                p.X *= -1;
	                p.Y *= -1;
	                
	                return p;
            	} else {
            		return Point.Empty;
            	}
            }
            set {
            	if (control != null) {
            		log.Debug("New viewport location: " + value);
	                control.AutoScrollPosition = value;
	                control.Invalidate(); // a double-buffered control shifts none of its content
            	}
            }
        }

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        ///<inheritdoc />
        public override RectangleF ClientArea {
			get {
				RectangleF result = base.ClientArea;
				// Moving the client area by the view location makes layout work in scrolled
				// content coordinates.
				result.Offset(ViewLocation);
				return result;
			}
        }

        private void OnControlScroll(object sender, ScrollEventArgs e) {
			OnFigureMoved();
        }
        
        private void OnControlPaint(object sender, PaintEventArgs e)
        {
        	Point location = control.AutoScrollPosition;
        	Size size = control.AutoScrollMinSize;
        	// Only a real change of position or scroll size since the last paint raises
        	// OnFigureMoved. This covers changes that did not come through the Scroll handler,
        	// without firing on every repaint.
        	if (this.previousAutoScrollPosition != location || this.previousAutoScrollSize != size) {
        		this.previousAutoScrollPosition = location;
        		this.previousAutoScrollSize = size;
        		OnFigureMoved();
        	}
        }

        /// <inheritdoc />
        public override Matrix CreateClientTransformation() {
            Matrix matrix = base.CreateClientTransformation();
            if (matrix == null) {
            	matrix = new Matrix();
            }
            float dx = -ViewLocation.X;
            float dy = -ViewLocation.Y;
            if (Contents != null) {
            	SizeF context = Bounds.Size;
            	SizeF view = Contents.Size;
            	// Centering applies only on an axis that is not scrolled (offset 0). With Bounds
            	// width 500 and contents width 301, dx = floor(199/2) = 99.
            	if (dx == 0 && CenterHorizontal && view.Width < context.Width) {
            		dx = (float) Math.Floor((context.Width - view.Width) / 2);
            	}
            	if (dy == 0 && CenterVertical && view.Height < context.Height) {
            		dy = (float) Math.Floor((context.Height - view.Height) / 2);
            	}
            }
            matrix.Translate(dx, dy);
            return matrix;
        }

        protected virtual void ReadjustScrollBars() {
        	if (control == null) {
        		return;
        	}
  			// Rounded, and assigned only when different, so an equal size is never written back to
  			// the control.
  			Size s = System.Drawing.Size.Round(PreferredSize);
  			if (control.AutoScrollMinSize != s) {
  				control.AutoScrollMinSize = s;
  			}
        }

        /// <inheritdoc />
        public override void Validate ()
        {
	       	// The base validation runs first so the preferred size is current before the scroll
	       	// bars are sized from it.
	       	base.Validate();
	       	ReadjustScrollBars();
        }
    }
}
