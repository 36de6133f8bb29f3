using System;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Impl.Geometry
{

  /// <summary>
  /// The tests, set operations and in-place changes of the rectangle. Edges count as inside, and
  /// like <code>RectangleF</code> the rectangle is kept with a non-negative width and height.
  /// </summary>
  public partial class Rectangle
  {

    public IPoint Center
    {
      get { return new Point(X + Width / 2, Y + Height / 2); }
    }

    public bool Contains(IPoint point)
    {
      return Contains(point.X, point.Y);
    }

    public bool Contains(double x, double y)
    {
      return x >= Left && x <= Right && y >= Top && y <= Bottom;
    }

    public bool Contains(IRectangle rectangle)
    {
      return rectangle.Left >= Left && rectangle.Right <= Right && rectangle.Top >= Top && rectangle.Bottom <= Bottom;
    }

    /// <summary>
    /// Rectangles that only touch at an edge do not intersect.
    /// </summary>
    public bool IntersectsWith(IRectangle rectangle)
    {
      return rectangle.Left < Right && Left < rectangle.Right && rectangle.Top < Bottom && Top < rectangle.Bottom;
    }

    public void Union(IRectangle rectangle)
    {
      var minx = Math.Min(Left, rectangle.Left);
      var miny = Math.Min(Top, rectangle.Top);
      Width = Math.Max(Right, rectangle.Right) - minx;
      Height = Math.Max(Bottom, rectangle.Bottom) - miny;
      X = minx;
      Y = miny;
    }

    public void Offset(IVector offsetVector)
    {
      Offset(offsetVector.X, offsetVector.Y);
    }

    public void Offset(double offsetX, double offsetY)
    {
      X += offsetX;
      Y += offsetY;
    }

    public void Inflate(ISize size)
    {
      Inflate(size.Width, size.Height);
    }

    /// <summary>
    /// Grows each side by the given amount, so the width grows by twice <paramref name="width"/>;
    /// negative values shrink the rectangle.
    /// </summary>
    public void Inflate(double width, double height)
    {
      X -= width;
      Y -= height;
      Width += 2 * width;
      Height += 2 * height;
    }

    /// <summary>
    /// Becomes the axis-aligned box around the transformed rectangle, so a rotation makes it larger.
    /// </summary>
    public void Transform(IMatrix matrix)
    {
      IRectangle extent = matrix.Transform(this);
      X = extent.X;
      Y = extent.Y;
      Width = extent.Width;
      Height = extent.Height;
    }

    /// <summary>
    /// Scales location and size about the origin, e.g. (10, 20, 30, 40) by 2 gives (20, 40, 60, 80).
    /// </summary>
    public void Scale(double scaleX, double scaleY)
    {
      X *= scaleX;
      Y *= scaleY;
      Width *= scaleX;
      Height *= scaleY;
    }
  }
}
