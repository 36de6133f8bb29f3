/*
 * Narrows the base class's multi-loop approximation to a single loop: the loop at index 0, or an
 * empty list when no loops come back.
 */
using System.Collections.Generic;

using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{
	/// <summary>
	/// Represents a polygon approximation.
	/// </summary>
	public class PolygonApproximation : MultiplePolygonApproximation, IPolygonApproximation
	{
		/// <inheritdoc/>
		public IList<IPoint> CreateSingleApproximation(double resolutionFactor)
		{
			IList<IList<IPoint>> poly = CreateApproximation(resolutionFactor);
			// A zero handle makes the base call return an empty list, so this guard keeps poly[0]
			// from being read out of range.
			if (CollectionsUtil.IsEmpty(poly)) {
				return CollectionsUtil.EmptyList<IPoint>();
			}
			return poly[0];
		}
	}
}
