/*
 * Mutable 2D point of doubles; Offset moves it in place, and GetDifference returns the
 * componentwise difference as a new Size.
 */
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Impl.Geometry
{
  public class Point : IPoint
  {

    public Point()
    {
    }

    public Point(double x, double y)
    {
      X = x;
      Y = y;
    }

    public double X { get; set; }
    public double Y { get; set; }

    public void Offset(double offsetX, double offsetY)
    {
      X += offsetX;
      Y += offsetY;
    }


    /// <summary>
    /// Example: (5, 3) minus (2, 1) gives width 3 and height 2; a negative component makes the
    /// result empty under Size.IsEmpty.
    /// </summary>
    public ISize GetDifference(IPoint point)
    {
      return new Size(X - point.X, Y - point.Y);
    }


    public override string ToString()
    {
      return "(" + X + ", " + Y + ")";
    }
  }
}
