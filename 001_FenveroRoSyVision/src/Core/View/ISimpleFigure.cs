using System;
using System.Drawing;
using Fenvero.RoSyVision.Model.Graphics;

namespace Fenvero.RoSyVision.Core.View
{
    /// <summary>
    /// Represents a figure which can be painted and has a parent.
    /// </summary>
    public interface ISimpleFigure : IDisposable
    {
        /// <summary>
        /// Gets or sets the color used for the background of this figure.
        /// </summary>
        Color? BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the color used for the foreground of this figure.
        /// </summary>
        Color? ForegroundColor { get; set; }

        /// <summary>
        /// Gets or sets the font of this figure.
        /// </summary>
        IFont Font { get; set; }

        /// <summary>
        /// Gets the background color set on this figure itself.
        /// </summary>
        Color? LocalBackgroundColor { get; }

        /// <summary>
        /// Gets the foreground color set on this figure itself.
        /// </summary>
        Color? LocalForegroundColor { get; }

        /// <summary>
        /// Gets or sets the parent of this figure.
        /// </summary>
        IFigure Parent { get; set; }

        /// <summary>
        /// Paints this figure using the specified graphics.
        /// </summary>
        /// <param name="graphics">The graphics to paint on.</param>
        void Paint( Graphics graphics );

        /// <summary>
        /// Requests a repaint of this figure.
        /// </summary>
        void Repaint();

        /// <summary>
        /// Erases this figure.
        /// </summary>
        void Erase();
    }
}
