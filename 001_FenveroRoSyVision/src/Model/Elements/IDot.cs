using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Elements
{
    /// <summary>
    /// Represents an element of geometric type point.
    /// </summary>
    public interface IDot : IGeometricElement
    {
        /// <summary>
        /// Gets or sets the position of the current element.
        /// </summary>
        /// <value>The position of the current element.</value>
        IPoint Position { get; set; }

        /// <summary>
        /// Gets a collection referencing all associated elements.
        /// </summary>
        /// <value>A collection of <see cref="IElement"/> referencing all associated elements.</value>
        IList<IElement> AssociatedElements { get; }
    }
}
