using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvero.RoSyVision.Core.View.Parts
{
    /// <summary>
    /// Paints a scaled-down picture of a source figure, which may live in another figure tree. The
    /// picture keeps the source's aspect ratio and fills the client area as far as it can; it is
    /// painted below the children, which are stacked on the client area. While this figure is
    /// part of a realized tree it repaints whenever the source's update manager paints, and
    /// revalidates when the source moves or is resized.
    /// </summary>
    public class Thumbnail : Figure {
        private readonly IFigure source;

        /// <summary>
        /// The manager whose painting is followed; null while not realized.
        /// </summary>
        private UpdateManager sourceManager;

        public Thumbnail(IFigure source) {
            this.source = source;
            LayoutManager = new Layouts.StackLayout();
        }

        /// <summary>
        /// The ratio of the picture to the source: the largest that fits both sides of the client
        /// area, e.g. 0.2 for a 1000 x 500 source in a 200 x 200 area. 0 for an empty source.
        /// </summary>
        private float ThumbnailScale {
            get {
                SizeF sourceSize = source.Size;
                if (sourceSize.Width <= 0 || sourceSize.Height <= 0) {
                    return 0;
                }
                SizeF area = ClientArea.Size;
                return Math.Max(0, Math.Min(area.Width / sourceSize.Width, area.Height / sourceSize.Height));
            }
        }

        /// <summary>
        /// The size of the picture plus the insets; in the example of <see cref="ThumbnailScale"/>
        /// 200 x 100. The children's sizes do not count.
        /// </summary>
        public override SizeF GetPreferredSize(float wHint, float hHint) {
            float scale = ThumbnailScale;
            return new SizeF(source.Size.Width * scale, source.Size.Height * scale) + Insets.Size;
        }

        /// <inheritdoc />
        protected override void PaintFigure(Graphics graphics) {
            base.PaintFigure(graphics);
            float scale = ThumbnailScale;
            if (scale <= 0) {
                return;
            }
            GraphicsState state = graphics.Save();
            try {
                // Maps the source's bounds, which are in its parent's space, onto the client area.
                RectangleF area = ClientArea;
                RectangleF sourceBounds = source.Bounds;
                graphics.TranslateTransform(area.X, area.Y);
                graphics.ScaleTransform(scale, scale);
                graphics.TranslateTransform(-sourceBounds.X, -sourceBounds.Y);
                graphics.IntersectClip(sourceBounds);
                source.Paint(graphics);
            } finally {
                graphics.Restore(state);
            }
        }

        /// <inheritdoc />
        public override void AddNotify() {
            base.AddNotify();
            sourceManager = source.UpdateManager;
            sourceManager.Painting += OnSourcePainting;
            source.FigureMoved += OnSourceMoved;
        }

        /// <inheritdoc />
        public override void RemoveNotify() {
            source.FigureMoved -= OnSourceMoved;
            sourceManager.Painting -= OnSourcePainting;
            sourceManager = null;
            base.RemoveNotify();
        }

        private void OnSourcePainting(RectangleF damage, IDictionary<IFigure, RectangleF> dirtyRegions) {
            Repaint();
        }

        private void OnSourceMoved(IFigure figure) {
            Revalidate();
            Repaint();
        }
    }
}
