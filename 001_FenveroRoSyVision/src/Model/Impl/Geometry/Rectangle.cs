/*
 * Mutable axis-aligned rectangle stored as X, Y, Width and Height, from which the edges, Location
 * and Size are derived. Intersect clips the rectangle in place. Location and Size hand out fresh
 * objects, and Clone goes through the copy constructor to give an independent instance.
 */
using System;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Impl.Geometry
{

  public partial class Rectangle : IRectangle, ICloneable
  {

    public Rectangle()
    {
    }

    public Rectangle(double x, double y, double width, double height)
    {
      X = x;
      Y = y;
      Width = width;
      Height = height;
    }

    /// <summary>
    /// Places the rectangle at the origin (0, 0).
    /// </summary>
    public Rectangle(double width, double height):this(0,0, width, height)
    {
    }


    public Rectangle(IRectangle rectangle) :
      this(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height) {
    }

    public double X { get; set; }

    public double Y { get; set; }

    public double Width { get; set; }

    public double Height { get; set; }


    public double Left
    {
      get { return X; }
    }
    
    public double Right
    {
      get { return X + Width; }
    }

    public double Top
    {
      get { return Y; }
    }

    public double Bottom
    {
      get { return Y + Height; }
    }


    /// <summary>
    /// Keeps the overlap of both rectangles in this one. Example: (0,0,10,10) with (5,5,10,10)
    /// gives minx 5, maxx 10, miny 5 and maxy 10, so the result is (5,5,5,5). With no overlap, as
    /// against (20,0,5,5) where maxx 10 is below minx 20, all four values become 0. Rectangles that
    /// only touch keep a strip of zero width or zero height, which IsEmpty reports as empty.
    /// </summary>
    public void Intersect(IRectangle rectangle)
    {
      var minx = Math.Max(X, rectangle.X);
      var maxx = Math.Min(X + Width, rectangle.X + rectangle.Width);
      var miny = Math.Max(Y, rectangle.Y);
      var maxy = Math.Min(Y + Height, rectangle.Y + rectangle.Height);

      if(maxx >= minx && maxy >= miny)
      {
        X = minx;
        Y = miny;
        Width = maxx - minx;
        Height = maxy - miny;
      }
      else
      {
        X = 0;
        Y = 0;
        Width = 0;
        Height = 0;
      }
    }


    public bool IsEmpty
    {
      get { return Size.IsEmpty; }
    }

    /// <summary>
    /// Each get builds a new Point, so changing the returned point does not move the rectangle;
    /// assign Location to move it.
    /// </summary>
    public IPoint Location
    {
      get
      {
        return new Point(this.X, this.Y);
      }

      set
      {
        this.X = value.X;
        this.Y = value.Y;
      }
    }

    /// <summary>
    /// The returned Size is likewise detached, so Size.Add on it leaves this rectangle's width and
    /// height unchanged.
    /// </summary>
    public ISize Size
    {
      get
      {
        return new Size(this.Width, this.Height);
      }
      
      set
      {
        this.Width = value.Width;
        this.Height = value.Height;
      }
    }

    /// <summary>
    /// Delegates to the two-factor Scale, using the same factor for both axes.
    /// </summary>
    public void Scale(double scaleFactor)
    {
      this.Scale(scaleFactor, scaleFactor);
    }

    /// <summary>
    /// Gives an independent copy; MrciImageElement relies on this to adjust bounds without touching
    /// the caller's rectangle.
    /// </summary>
    public object Clone()
    {
      return new Rectangle(this);
    }

    public override string ToString()
    {
      return "RectangleImpl(" + X + ", " + Y + ", " + Width + ", " + Height + ")";
    }
  }
}
