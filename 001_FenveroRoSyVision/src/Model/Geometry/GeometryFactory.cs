/*
 * Abstract factory for geometry values: points, rectangles, sizes, vectors and matrices. It is
 * fetched from the Registry by its namespace key. Subclasses supply the abstract creators, and the
 * point overload with coordinates and Create(Type) both build on the parameterless ones.
 */
using System;
using Fenvero.RoSyVision.Core.Model;

namespace Fenvero.RoSyVision.Model.Geometry
{

  public abstract class GeometryFactory : IFactory
  {

    /// <summary>
    /// Written out literally and equal to this namespace; RegisteredInstance looks up exactly this
    /// string.
    /// </summary>
    public static string NAMESPACE_URI
    {
      get
      {
        return "Fenvero.RoSyVision.Model.Geometry";
      }
    }

    public static GeometryFactory RegisteredInstance
    {
      get
      {
        return Registry.Instance.GetFactory(NAMESPACE_URI) as GeometryFactory;
      }
    }


    /// <summary>
    /// Creates an empty point through the abstract CreateIPoint and then sets its coordinates, so a
    /// subclass needs only the parameterless creator for this overload to work.
    /// </summary>
    public virtual IPoint CreateIPoint(double x, double y)
    {
      var point = CreateIPoint();
      point.X = x;
      point.Y = y;
      return point;
    }


    /// <summary>
    /// Types are matched by exact equality with the five interfaces, so a concrete class such as
    /// typeof(Point), or any other type, falls through to the ArgumentException.
    /// </summary>
    public virtual object Create(Type type)
    {
      if (type == typeof(IPoint))
        return CreateIPoint();

      if(type == typeof(IRectangle))
        return CreateIRectangle();
      
      if(type == typeof(ISize))
        return CreateISize();
      
      if(type == typeof(IVector))
        return CreateIVector();
      
      if(type == typeof(IMatrix))
        return CreateIMatrix();
      
      throw new ArgumentException("Invalid type: " + type);
    }


    public abstract IPoint CreateIPoint();
    public abstract IRectangle CreateIRectangle();
    public abstract IRectangle CreateIRectangle(double x, double y, double width, double height);
    public abstract ISize CreateISize();
    public abstract ISize CreateISize(double width, double height);
    public abstract IVector CreateIVector();
    public abstract IVector CreateIVector(double x, double y);
    public abstract IMatrix CreateIMatrix();

    public string NamespaceUri
    {
      get
      {
        return NAMESPACE_URI;
      }
    }
  }
}
