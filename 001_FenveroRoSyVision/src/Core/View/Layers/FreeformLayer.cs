using System;
using System.Drawing;
using Fenvero.RoSyVision.Core.View.Freeform;

namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// A layer whose extent is the union of its children, wherever they lie; adding, removing or
    /// moving a child changes the extent.
    /// </summary>
    public class FreeformLayer : Layer, IFreeformFigure {
        public event EventHandler FreeformExtentChanged;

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
        public override void Add(IFigure figure, object constraint, int index) {
            base.Add(figure, constraint, index);
            figure.FigureMoved += OnChildMoved;
            FireExtentChanged();
        }

        /// <inheritdoc />
        public override void Remove(IFigure figure) {
            figure.FigureMoved -= OnChildMoved;
            base.Remove(figure);
            FireExtentChanged();
        }

        private void OnChildMoved(IFigure child) {
            Revalidate();
            FireExtentChanged();
        }
    }
}
