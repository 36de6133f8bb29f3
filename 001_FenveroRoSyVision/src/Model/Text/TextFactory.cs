/*
 * Abstract factory for text lines, found in the Registry under its own namespace, which is
 * obtained by reflection. Create(Type) rejects every type unless a subclass overrides it.
 */
using System;
using Fenvero.RoSyVision.Core.Model;


namespace Fenvero.RoSyVision.Model.Text
{

  public abstract class TextFactory : IFactory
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
    /// Because of the as-cast, this is null when the registered object is not a TextFactory.
    /// </summary>
    public static TextFactory RegisteredInstance
    {
      get
      {
        return Registry.Instance.GetFactory(NAMESPACE_URI) as TextFactory;
      }
    }


    public abstract ITextLine CreateITextLine();


  }
}
