/*
 * Combines its layers' extents and hands them bounds through FreeformHelper, and passes extent
 * changes upward. Each freeform figure added gets this pane's handler on its extent event, removed
 * again on removal. A layer's change revalidates the pane and re-raises the pane's own event.
 * Adding or removing any figure also raises it.
 */
using System;
using System.Drawing;
using Fenvero.RoSyVision.Core.View.Freeform;

namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// A layered pane whose extent is the union of its layers' extents. It has no layout: its
    /// freeform layers get their bounds through <see cref="FreeformBounds"/>.
    /// </summary>
    public class FreeformLayeredPane : LayeredPane, IFreeformFigure {
        public event EventHandler FreeformExtentChanged;

        public FreeformLayeredPane() {
            LayoutManager = null;
        }

        /// <inheritdoc />
        public RectangleF GetFreeformExtent() {
            return FreeformHelper.GetFreeformExtent(this);
        }

        /// <inheritdoc />
        public RectangleF FreeformBounds {
            set { FreeformHelper.SetFreeformBounds(this, value); }
        }

        /// <inheritdoc />
        public void FireExtentChanged() {
            if (FreeformExtentChanged != null) {
                FreeformExtentChanged(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc />
        public override void Add(IFigure figure, object layerKey, int index) {
            base.Add(figure, layerKey, index);
            IFreeformFigure freeform = figure as IFreeformFigure;
            if (freeform != null) {
                // Only freeform layers are watched; changes inside other figures do not reach this
                // pane's listeners.
                freeform.FreeformExtentChanged += OnLayerExtentChanged;
            }
            FireExtentChanged();
        }

        /// <inheritdoc />
        public override void Remove(IFigure figure) {
            IFreeformFigure freeform = figure as IFreeformFigure;
            if (freeform != null) {
                // Detaching before removal stops a removed layer from still revalidating this pane
                // later.
                freeform.FreeformExtentChanged -= OnLayerExtentChanged;
            }
            base.Remove(figure);
            FireExtentChanged();
        }

        private void OnLayerExtentChanged(object sender, EventArgs e) {
            // Revalidate comes first, so the pane is marked for layout before listeners hear of
            // the new extent.
            Revalidate();
            FireExtentChanged();
        }
    }
}
