using System;
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Freeform
{
    /// <summary>
    /// Represents a figure whose extent is given by its children.
    /// </summary>
    public interface IFreeformFigure : IFigure, ISimpleFigure, IDisposable
    {
        /// <summary>
        /// Gets the freeform extent of this figure.
        /// </summary>
        RectangleF GetFreeformExtent();

        /// <summary>
        /// Sets the freeform bounds of this figure.
        /// </summary>
        RectangleF FreeformBounds { set; }

        /// <summary>
        /// Occurs when the freeform extent has changed.
        /// </summary>
        event EventHandler FreeformExtentChanged;

        /// <summary>
        /// Raises the <see cref="FreeformExtentChanged"/> event.
        /// </summary>
        void FireExtentChanged();
    }
}
