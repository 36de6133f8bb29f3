/*
 * Hands out new geometry value objects through one shared factory instance that is created on
 * first use. Each factory call builds a fresh object, so callers never share the results. Points,
 * rectangles, sizes and vectors come from this namespace, while matrices come from a WinForms
 * adapter.
 */
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Impl.Geometry
{
  /// <summary>
  /// Factory for the geometry subsystem that implements the singleton pattern.
  /// </summary>
  public class GeometryFactoryImpl : GeometryFactory
  {
    #region Class data

    /// <summary>
    /// Stays null until Instance is first read.
    /// </summary>
    private static GeometryFactoryImpl instance = null;

    #endregion Class data

    #region Singleton access

    public static GeometryFactoryImpl Instance
    {
      get
      {
        // The first read creates the factory, and every later read returns that same object.
        if (instance == null)
        {
          instance = new GeometryFactoryImpl();
        }
        return instance;
      }
    }

    #endregion Singleton access

    #region Factory methods

    public override IPoint CreateIPoint()
    {
      return new Point();
    }

    public override IPoint CreateIPoint(double x, double y)
    {
      return new Point(x, y);
    }

    public override IRectangle CreateIRectangle()
    {
      return new Rectangle();
    }

    public override IRectangle CreateIRectangle(double x, double y, double width, double height)
    {
      return new Rectangle(x, y, width, height);
    }

    public override ISize CreateISize()
    {
      return new Size();
    }

    public override ISize CreateISize(double width, double height)
    {
      return new Size(width, height);
    }

    public override IVector CreateIVector()
    {
      return new Vector();
    }

    public override IVector CreateIVector(double x, double y)
    {
      return new Vector(x, y);
    }

    public override IMatrix CreateIMatrix()
    {
      // The matrix is the only product taken from the WinForms namespace, and it has no
      // parameterised overload.
      return new Fenvero.RoSyVision.WinForms.Model.Geometry.MatrixAdapter();
    }

    #endregion Factory methods
  }
}
