/*
 * Abstract factory for images and image data, looked up in the Registry under its own namespace,
 * which NAMESPACE_URI reads by reflection. Create(Type) rejects every type unless a subclass
 * overrides it.
 */
using System;
using Fenvero.RoSyVision.Core.Model;

namespace Fenvero.RoSyVision.Model.Image
{

  public abstract class ImageFactory : IFactory
  {

    public static string NAMESPACE_URI
    {
      get
      {
        return System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace;
      }
    }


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
    /// Because of the as-cast, this is null when the registered object is not an ImageFactory.
    /// </summary>
    public static ImageFactory RegisteredInstance
    {
      get
      {
        return Registry.Instance.GetFactory(NAMESPACE_URI) as ImageFactory;
      }
    }

    public abstract IImage CreateIImage();
    public abstract IImageData CreateIImageData();
  }
}
