using System;
using System.Collections.Generic;

using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{
	/// <summary>
	/// Represents a polygon approximation.
	/// </summary>
	public class MultiplePolygonApproximation : Core.Shape, IMultiplePolygonApproximation
	{
		/// <summary>
		/// Creates the approximation.
		/// </summary>
		/// <param name="resolutionFactor">The resolution factor.</param>
		/// <returns></returns>
		/// <exception cref="ErrorCodeException"></exception>
		public IList<IList<IPoint>> CreateApproximation(double resolutionFactor)
		{
			// Without a document handle there are no edges, so an empty list is returned instead
			// of calling native code.
			if (VellelixHandle == IntPtr.Zero) {
				// There are no edges, so we give back an empty list
				return CollectionsUtil.EmptyList<IList<IPoint>>();
			}
			int nlasso;
			// The identity transformation leaves the loops in document coordinates.
			CLG_SAFFTRAF_T emptyAspectTransformation = CLG_SAFFTRAF_T.Identity;
			// create lasso handle
			int hLasso;

			ErrorCodeException.ThrowOnError(
				Imis.imis_clc2lasso(VellelixHandle, Isn, ref emptyAspectTransformation, resolutionFactor, 0, out nlasso, out hLasso)
				);

			// fill lasso handle with loops

			var loops = new List<IList<IPoint>>(nlasso);

			// Each lasso loop becomes one point list, in the order the native side reports them.
			for (int lasso = 0; lasso < nlasso; lasso++) {
				int nvtx;
				ErrorCodeException.ThrowOnError(
					Imis.imis_getlasloopnrv(hLasso, lasso, out nvtx));
				// vertex buffer determined with nvtx
				var svtx = new CLG_POSITION2D_T[nvtx];

				// The buffer is sized by the count returned for this loop, and the whole buffer is
				// converted, not the returned nvtx.
				ErrorCodeException.ThrowOnError(
					Imis.imis_getlasloopvtx(hLasso, lasso, svtx.Length, out nvtx, svtx));
				loops.Add(GeometryConverter.ToIPointsList(svtx, svtx.Length));
			}

			// free memory for lasso handle
			Imis.imis_freelassohdl(hLasso);
			return loops;
		}
	}
}
