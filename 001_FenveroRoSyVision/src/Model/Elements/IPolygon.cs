using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Elements
{
    /// <summary>
    /// Represents an element of geometric type polygon.
    /// </summary>
    public interface IPolygon : IShape
    {
        /// <summary>
        /// Gets or sets the points of the current polygon.
        /// </summary>
        /// <value>
        /// The points of the current polygon.
        /// </value>
        /// <remarks>
        /// <para>
        /// The list of the polygon elements is used by figures of a document editing framework to present the document.
        /// Therefore the order of the elements is directly used to reference and present elements.
        /// </para>
        /// <para>
        /// Implementers should take care that the order elements stays constant.
        /// Modifications of the order of the elements contained in the document should only be possible by using other methods.
        /// </para>
        /// <para>
        /// Changes to the order deduces and implies that the document is modified and thus a change
        /// to the order causes an undo/redo operation which has no effect on the document.
        /// In this sense the change to the order is unnecessary.
        /// </para>
        /// </remarks>
        IList<IPoint> Points { get; }
    }
}
