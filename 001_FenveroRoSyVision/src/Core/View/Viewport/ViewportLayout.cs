/*
 * Sizes and places the single Contents of a ViewportFigure. The minimum size is just the insets.
 * The preferred size is the contents' preferred size plus the insets, and a width or height hint
 * is passed down only on an axis the contents track. Layout puts the contents at the scrolled
 * origin, filling tracked axes and using the preferred size on the others.
 */
using System;
using System.Drawing;

using Fenvero.RoSyVision.Core.View.Layouts;

namespace Fenvero.RoSyVision.Core.View.Viewport
{
    public class ViewportLayout : AbstractHintLayout {
        ///<inheritdoc />
        protected override SizeF? CalculateMinimumSize(IFigure figure, float wHint, float hHint) {
            return new Size(figure.Insets.Width, figure.Insets.Height);
        }

        ///<inheritdoc />
        protected override SizeF? CalculatePreferredSize(IFigure parent, float wHint, float hHint) {
            ViewportFigure viewport = (ViewportFigure) parent;
            Fenvero.RoSyVision.Core.View.Geometry.Insets insets = viewport.Insets;
            IFigure view = viewport.Contents;
            // On a tracked axis the hint loses the insets and is clamped at 0; a width hint of 200
            // with insets width 10 becomes 190. An untracked axis gets -1, which the later tests
            // treat as no hint.
            if (viewport.ContentsTracksWidth && wHint > -1) {
                wHint = Math.Max(0, wHint - insets.Width);
            } else {
                wHint = -1;
            }
            if (viewport.ContentsTracksHeight && hHint > -1) {
                hHint = Math.Max(0, hHint - insets.Height);
            } else {
                hHint = -1f;
            }
            if (view == null) {
                return new Size(insets.Width, insets.Height);
            }
            SizeF minimum = view.GetMinimumSize(wHint, hHint);
            // A given hint is raised to the contents' minimum, so the contents are never asked to
            // be smaller than they can be.
            if (wHint > -1) {
                wHint = Math.Max(wHint, minimum.Width);
            }
            if (hHint > -1) {
                hHint = Math.Max(hHint, minimum.Height);
            }
            return view.GetPreferredSize(wHint, hHint) + new Size(insets.Width, insets.Height);
        }
        
        /// <summary>
        /// The layout reacts to the parent's width or height only on the axes the contents track.
        /// </summary>
        protected override bool IsSensitiveHorizontally(IFigure parent) {
        	return ((ViewportFigure) parent).ContentsTracksWidth;
        }
        
        protected override bool IsSensitiveVertically(IFigure parent) {
        	return ((ViewportFigure) parent).ContentsTracksHeight;
        }

        ///<inheritdoc />
        public override void Layout(IFigure figure) {
            ViewportFigure viewport = (ViewportFigure) figure;
            IFigure contents = viewport.Contents;
            
            if (contents == null)
                return;

			PointF origin = viewport.ClientArea.Location;
			// ClientArea already includes the view location, so subtracting it gives the
			// unscrolled origin. A view location of (0,120) makes ClientArea start at (0,120), and
			// origin returns to (0,0).
			origin -= new Size(viewport.ViewLocation);
			RectangleF area = viewport.ClientArea;
			float wHint = viewport.ContentsTracksWidth ? area.Width : -1;
			float hHint = viewport.ContentsTracksHeight ? area.Height : -1;
			SizeF size = viewport.ClientArea.Size;
			SizeF minimum = contents.GetMinimumSize(wHint, hHint);
			SizeF preferred = contents.GetPreferredSize(wHint, hHint);
			// A tracked axis fills the client area but never drops below the minimum. An untracked
			// axis takes the preferred size, which may exceed the area and so scroll.
			if (viewport.ContentsTracksHeight) {
				size.Height = Math.Max(size.Height, minimum.Height);
			} else {
				size.Height = preferred.Height;
			}
			if (viewport.ContentsTracksWidth) {
				size.Width = Math.Max(size.Width, minimum.Width);
			} else {
				size.Width = preferred.Width;
			}
			contents.Bounds = new RectangleF(origin, size);
        }
    }
}
