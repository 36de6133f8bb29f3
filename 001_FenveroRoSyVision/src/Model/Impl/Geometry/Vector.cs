/*
 * Mutable 2D vector with double X and Y, printed as "VectorImpl(x, y)".
 */
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Impl.Geometry
{
  public class Vector : IVector
  {

    public Vector()
    {
    }

    public Vector(double x, double y)
    {
      X = x;
      Y = y;
    }

    public double X { get; set; }
    public double Y { get; set; }

    public override string ToString()
    {
      return "VectorImpl" + "(" + X.ToString() + ", " + Y.ToString() + ")";
    }
  }
}
