using System;

namespace Fenvero.RoSyVision.Core.View
{
    /// <summary>
    /// Represents a figure which can be scaled.
    /// </summary>
    public interface IScalableFigure : IFigure, ISimpleFigure, IDisposable
    {
        /// <summary>
        /// Gets or sets the scale of this figure.
        /// </summary>
        double Scale { get; set; }
    }
}
