using Fenvero.RoSyVision.Model.Elements;
namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{
	/// <summary>
	/// Factory for the elements subsystem that implements the singleton pattern.
	/// </summary>
  internal class VellelixElementsFactory : ElementsFactory
  {
    #region Class data

    /// <summary>
    /// Stays null until Instance is first read; nothing else in the class assigns it.
    /// </summary>
    private static VellelixElementsFactory instance = null;
    
    #endregion

    #region Singleton access

    public static VellelixElementsFactory Instance
    {
      get
      {
        // The factory is built on first access, and the same object is returned from then on.
        if(instance == null)
        {
          instance = new VellelixElementsFactory();
        }
        return instance;
      }
    }
    #endregion

    #region Factory methods

    /// <summary>
		/// Create a new IDot from VELLELIX Model
		/// </summary>
    public override IDot CreateIDot()
    {
      // Each call hands out a fresh element, so callers never share state through the factory.
      return new Dot();
    }

		/// <summary>
		/// Create a new IPolyline from VELLELIX Model
		/// </summary>
    public override IPolyline CreateIPolyline()
    {
      return new Polyline();
    }

		/// <summary>
		/// Create a new IEllipticalArc from VELLELIX Model
		/// </summary>
    public override IEllipticalArc CreateIEllipticalArc()
    {
      return new EllipticalArc();
    }

		/// <summary>
		/// Create a new QtImageElement from VELLELIX Model
		/// </summary>
    public virtual QtImageElement CreateQtImageElement()
    {
      // Declared virtual here rather than overriding, so it is reachable only through an
      // VellelixElementsFactory reference, not through the ElementsFactory base.
      return new QtImageElement();
    }

    /// <summary>
    /// Create a new MrciImageElement from VELLELIX Model
    /// </summary>
    public virtual MrciImageElement CreateMrciImageElement()
    {
      return new MrciImageElement();
    }

		/// <summary>
		/// Create a new IPolygon from VELLELIX Model
		/// </summary>
    public override IPolygon CreateIPolygon()
    {
      return new Polygon();
    }

		/// <summary>
		/// Create a new IPolygonApproximation from VELLELIX Model
		/// </summary>
    public override IPolygonApproximation CreateIPolygonApproximation()
    {
      return new PolygonApproximation();
    }

		/// <summary>
		/// Create a new IMultiplePolygonApproximation from VELLELIX Model
		/// </summary>
    public override IMultiplePolygonApproximation CreateIMultiplePolygonApproximation()
    {
      return new MultiplePolygonApproximation();
    }

		/// <summary>
		/// Create a new IComposedPolygonApproximation from VELLELIX Model
		/// </summary>
    public override IComposedPolygonApproximation CreateIComposedPolygonApproximation()
    {
      return new ComposedPolygonApproximation();
    }
    #endregion
  }
}
