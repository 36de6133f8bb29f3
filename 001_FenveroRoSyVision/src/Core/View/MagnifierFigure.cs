using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvero.RoSyVision.Core.View
{
    public class MagnifierFigure : Figure
    {
        private IFigure sourceFigure = null;
        private double zoom = 1;
        private bool zoomRelative = true;
        private bool paintOnlyClientArea = true;

        //------------------------------------------------------------------
        public MagnifierFigure(IFigure sourceFigure)
        {
            this.sourceFigure = sourceFigure;
        }

        //------------------------------------------------------------------
        public IFigure SourceFigure
        {
            get { return sourceFigure; }
            set { sourceFigure = value; }
        }

        // -----------------------------------------------------------------
        public double Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }

        // -----------------------------------------------------------------
        public bool ZoomRelative
        {
            get { return zoomRelative; }
            set { zoomRelative = value; }
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// If true, then only the client area is painted. If false, then
        /// the complete figure is painted
        /// </summary>
        public bool PaintOnlyClientArea
        {
            get { return paintOnlyClientArea; }
            set { paintOnlyClientArea = value; }
        }

        // -----------------------------------------------------------------
        public override Color? BackgroundColor
        {
            get
            {
                //---
                if (!base.BackgroundColor.HasValue && null != SourceFigure)
                {
                    // Without its own background, the magnifier inherits the source's so the
                    // enlarged area matches it.
                    return SourceFigure.BackgroundColor;
                }
                return base.BackgroundColor;
            }
            set { base.BackgroundColor = value; }
        }

		/// <summary>
		/// Calculates the effective zoom factor.
		/// </summary>
		protected double CalculateZoomFactor()
        {
            // --- just return the zoomFactor
            if (ZoomRelative)
            {
                return Zoom;
            }

            // --- calculate the zoom respective to the absolut scaling of the source figure
            double relZoomFactor = 1;
            // Multiplies the scales of the source and all scalable ancestors, e.g. parents at 2
            // and 1.5 give 3.
            for (IFigure ptr = SourceFigure; null != ptr; ptr = ptr.Parent)
            {
                IScalableFigure scalableFigure = ptr as IScalableFigure;
                if (null != scalableFigure)
                {
                    relZoomFactor *= scalableFigure.Scale;
                }
            }

            // Divides out the inherited scaling so the final zoom is absolute: Zoom 6 over scale 3
            // gives 2.
            return Zoom / relZoomFactor;
        }

        // -----------------------------------------------------------------
        protected override void PaintFigure(Graphics graphics)
        {
            //---
            if (null == SourceFigure)
            {
                return;
            }

            //---
            RectangleF bounds = Bounds;
            double zoomFactor = CalculateZoomFactor();
            // Offset uses zoom minus one so the scaled content stays centred on the magnifier's
            // bounds.
            float relZoomFactor = (float)(zoomFactor - 1);

            // --- calculate the offset
            float x = bounds.X * relZoomFactor + bounds.Width * relZoomFactor / 2.0f;
            float y = bounds.Y * relZoomFactor + bounds.Height * relZoomFactor / 2.0f;

            // --- paint
            if (PaintOnlyClientArea && !OptimizeClientAreaBorderClip)
            {
                // --- possible optimization: restricts the paint region to the client area (ignore borders)
                //     the background color must be the same as the border color, otherwise the border could be erased!
                graphics.SetClip(ClientArea, CombineMode.Intersect);
            }

            // --- fill the background
            //     second paint attempt of the background: that is advantegous, if the children are
            //     quadratic. (an intersect with the children/figure-bounds is not enough because the composition of several
            //     bounding boxes may lead to a not repainted region )
            graphics.FillRectangle(BackgroundBrush, graphics.ClipBounds);

            // --- transform
            graphics.TranslateTransform(-x, -y);
            float zoom = (float)zoomFactor;
            graphics.ScaleTransform(zoom, zoom);
            // The source paints itself into this graphics, so the magnifier shows whatever the
            // source draws at this moment.
            SourceFigure.Paint(graphics);
        }
	}
}
