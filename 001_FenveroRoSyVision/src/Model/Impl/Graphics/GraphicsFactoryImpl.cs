using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Graphics;

namespace Fenvero.RoSyVision.Model.Impl.Graphics
{
  /// <summary>
  /// Factory for the graphics subsystem that implements the singleton pattern.
  /// </summary>
  public class GraphicsFactoryImpl : GraphicsFactory
  {
    #region Class data

    private static GraphicsFactoryImpl instance = null;

    #endregion

    #region Singleton access

    public static GraphicsFactoryImpl Instance
    {
      get
      {
        // Built on first access; every later read returns that same factory.
        if (instance == null)
        {
          instance = new GraphicsFactoryImpl();
        }
        return instance;
      }
    }

    #endregion

    #region Factory methods

    public override IColor CreateIColor()
    {
      return new Color();
    }

    public override IColor CreateIColor(byte red, byte green, byte blue)
    {
      // Byte parameters keep each channel within 0–255, so callers holding wider values must
      // convert before calling.
      return new Color(red, green, blue);
    }

    #endregion Factory methods
  }
}
