/*
 * Abstract factory for element objects such as dots, polylines, arcs, polygons and polygon
 * approximations. It is found through the shared Registry under a key equal to this type's own
 * namespace, and callers reach the concrete factory through RegisteredInstance.
 */
using System;
using Fenvero.RoSyVision.Core.Model;


namespace Fenvero.RoSyVision.Model.Elements
{

  public abstract class ElementsFactory : IFactory
  {

    /// <summary>
    /// Reflection on the getter's declaring type yields "Fenvero.RoSyVision.Model.Elements", the
    /// string RegisteredInstance looks up.
    /// </summary>
    public static string NAMESPACE_URI
    {
      get
      {
        return System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace;
      }
    }


    /// <summary>
    /// The base version throws ArgumentException for every type, so generic creation by Type works
    /// only where a subclass overrides it.
    /// </summary>
    public virtual object Create(Type type)
    {
      throw new ArgumentException("Invalid type: " + type);
    }

    
    public string NamespaceUri
    {
      get
      {
        return NAMESPACE_URI;
      }
    }


    /// <summary>
    /// Because of the as-cast, this is null when the object registered under this key is not an
    /// ElementsFactory.
    /// </summary>
    public static ElementsFactory RegisteredInstance
    {
      get
      {
        return Registry.Instance.GetFactory(NAMESPACE_URI) as ElementsFactory;
      }
    }


    public abstract IDot CreateIDot();
    public abstract IPolyline CreateIPolyline();
    public abstract IEllipticalArc CreateIEllipticalArc();
    public abstract IPolygon CreateIPolygon();
    public abstract IPolygonApproximation CreateIPolygonApproximation();
    public abstract IMultiplePolygonApproximation CreateIMultiplePolygonApproximation();
    public abstract IComposedPolygonApproximation CreateIComposedPolygonApproximation();

  }
}
