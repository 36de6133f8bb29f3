/*
 * Shape element whose points come from the library's polyline coordinate query.
 */
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{

  public class Polyline : NodeContainerShape, IPolyline
  {

    /// <summary>
    /// Passes svtx.Length as the buffer capacity and returns the count the library reports writing;
    /// failure codes throw.
    /// </summary>
    internal override int FillPoints(Clg.CLG_POSITION2D_T[] svtx)
    {
        int i;
      ErrorCodeException.ThrowOnError(
        Igsl.igsl_getpolylinecoo2d(VellelixDocument.VellelixHandle, Isn, svtx.Length, out i, svtx));
        return i;
    }
    
  }
}
