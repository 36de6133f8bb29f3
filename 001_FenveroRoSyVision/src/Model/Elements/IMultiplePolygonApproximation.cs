using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Elements
{
    /// <summary>
    /// Represents an element of geometric type multiple polygon approximation.
    /// </summary>
    public interface IMultiplePolygonApproximation : IShape
    {
        /// <summary>
        /// Creates the approximation of the geometrical object.
        /// </summary>
        /// <param name="resolutionFactor">The resolution factor.</param>
        /// <returns>A list of lists of points.</returns>
        IList<IList<IPoint>> CreateApproximation(double resolutionFactor);
    }
}
