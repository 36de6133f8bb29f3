/*
 * Abstract factory for colours and fonts, fetched from the Registry under a literal namespace key;
 * Create(Type) is abstract here, so each subclass must implement it.
 */
using Fenvero.RoSyVision.Core.Model;

namespace Fenvero.RoSyVision.Model.Graphics
{

  public abstract class GraphicsFactory : IFactory
  {

    public static string NAMESPACE_URI
    {
      get
      {
        return "Fenvero.RoSyVision.Model.Graphics";
      }
    }

    /// <summary>
    /// Because of the as-cast, this is null when the registered object is not a GraphicsFactory.
    /// </summary>
    public static GraphicsFactory RegisteredInstance
    {
      get
      {
        return Registry.Instance.GetFactory(NAMESPACE_URI) as GraphicsFactory;
      }
    }

    public abstract object Create(System.Type type);
    public abstract IColor CreateIColor();
    public abstract IColor CreateIColor(byte red, byte green, byte blue);
    public abstract IFont CreateIFont();

    public string NamespaceUri
    {
      get
      {
        return NAMESPACE_URI;
      }
    }
  }
}
