/*
 * Shape element whose points come from the library's elliptical arc coordinate query.
 */
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{

  public class EllipticalArc : NodeContainerShape, IEllipticalArc
  {

    /// <summary>
    /// Fills svtx through igsl_getelliarccoo2d and returns the point count the call reports;
    /// failure codes throw through ErrorCodeException.ThrowOnError.
    /// </summary>
    internal override int FillPoints(Clg.CLG_POSITION2D_T[] svtx)
    {
        int inout;
      ErrorCodeException.ThrowOnError(
        Igsl.igsl_getelliarccoo2d(VellelixDocument.VellelixHandle, Isn, out inout, svtx));
        return inout;
    }
    
  }
}
