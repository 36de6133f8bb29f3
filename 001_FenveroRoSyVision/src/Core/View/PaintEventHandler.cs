using System.Collections.Generic;
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View
{
    /// <summary>
    /// Represents the method handling a paint of damaged areas.
    /// </summary>
    /// <param name="damage">The damaged area.</param>
    /// <param name="dirtyRegions">The dirty regions of the figures.</param>
    public delegate void PaintEventHandler( RectangleF damage, IDictionary<IFigure, RectangleF> dirtyRegions );
}
