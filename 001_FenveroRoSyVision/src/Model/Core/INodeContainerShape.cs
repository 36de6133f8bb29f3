using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Core
{

    /// <summary>
    /// Declares an interface for an element consisting of a node and connections to several other points.
    /// </summary>
    public interface INodeContainerShape : IShape
    {
        /// <summary>
        /// Gets or sets the start point of the current element.
        /// </summary>
        /// <value>
        /// The start point of the current element.
        /// </value>
        /// <remarks>
        /// This method is for convenience and redundant to using <see cref="Points"/> and the indexer or method <see cref="IList&lt;T&gt;.IndexOf"/> to access the start point of the current element.
        /// </remarks>
        IPoint StartPoint { get; set; }

        /// <summary>
        /// Gets or sets the end point of the current element.
        /// </summary>
        /// <value>
        /// The end point of the current element.
        /// </value>
        /// <remarks>
        /// This method is for convenience and redundant to using <see cref="Points"/> and the indexer or method <see cref="IList&lt;T&gt;.IndexOf"/> to access the end point of the current element.
        /// </remarks>
        IPoint EndPoint { get; set; }

        /// <summary>
        /// Gets the points of the current element.
        /// </summary>
        /// <value>
        /// The points which defines the physical extent of the current element.
        /// </value>
        IList<IPoint> Points { get; }
    }
}
