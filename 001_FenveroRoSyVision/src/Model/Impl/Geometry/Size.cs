/*
 * Mutable width and height pair whose Add overloads change this instance and return it for
 * chaining.
 */
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Impl.Geometry
{
  public class Size : ISize
  {

    public Size()
    {
    }

    public Size(double width, double height)
    {
      Width = width;
      Height = height;
    }

    public double Width { get; set; }
    public double Height { get; set; }

    /// <summary>
    /// A size with any non-positive side is empty, for example (0, 5) or (-2, 3).
    /// </summary>
    public bool IsEmpty
    {
      get
      {
        return Width <= 0 || Height <= 0;
      }
    }

    public ISize Add(ISize size)
    {
     return Add(size.Width, size.Height);
    }

    /// <summary>
    /// Changes this instance and returns it, so s.Add(1, 2) is the same object as s.
    /// </summary>
    public ISize Add(double width, double height)
    {
      Width += width;
      Height += height;
      return this;
    }

    /// <summary>
    /// The point's X and Y are added to the width and height.
    /// </summary>
    public ISize Add(IPoint point)
    {
      return Add(point.X, point.Y);
    }
  }
}
