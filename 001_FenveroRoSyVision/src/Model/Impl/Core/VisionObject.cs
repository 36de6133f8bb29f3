/*
 * Base class whose ToString returns the runtime type's short name, for example "Color".
 */
namespace Fenvero.RoSyVision.Model.Impl.Core
{

  public class VisionObject
  {
    public override string ToString()
    {
      return this.GetType().Name;
    }
  }
}
