using System;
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

    /// <summary>
    /// Supports IColor and IFont, each through its parameterless factory method; any other type
    /// throws.
    /// </summary>
    public override object Create(Type type)
    {
      if (type == typeof(IColor))
        return CreateIColor();

      if (type == typeof(IFont))
        return CreateIFont();

      throw new ArgumentException("Invalid type: " + type);
    }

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

    public override IFont CreateIFont()
    {
      return new Font();
    }

    #endregion Factory methods
  }
}
