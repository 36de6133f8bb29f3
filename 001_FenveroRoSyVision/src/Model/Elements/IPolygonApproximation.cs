using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Elements
{
    /// <summary>
    /// Represents an element of geometric type polygon approximation.
    /// </summary>
    public interface IPolygonApproximation : IMultiplePolygonApproximation
    {
        /// <summary>
        /// Creates the approximation of the geometrical object.
        /// </summary>
        /// <param name="resolutionFactor">The resolution factor.</param>
        /// <returns>A list of points.</returns>
        IList<IPoint> CreateSingleApproximation(double resolutionFactor);
    }
}
