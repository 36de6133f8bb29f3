/*
 * ARGB colour with one byte per channel; its text form appends the four channel values to the type
 * name that VisionObject supplies.
 */
using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.RoSyVision.Model.Impl.Core;

namespace Fenvero.RoSyVision.Model.Impl.Graphics
{
  public class Color : VisionObject, IColor
  {

    /// <summary>
    /// Leaves all four channels at 0, alpha included.
    /// </summary>
    public Color()
    {
   }

    /// <summary>
    /// Sets alpha to 255, the largest byte value, alongside the three given colour channels.
    /// </summary>
    public Color(byte red, byte green, byte blue) : this(255, red, green, blue)
    {
   }

    public Color(byte alpha, byte red, byte green, byte blue)
    {
      Alpha = alpha;
      Red = red;
      Green = green;
      Blue = blue;
    }

    public byte Alpha { get; set; }


    public byte Red { get; set; }


    public byte Green { get; set; }


    public byte Blue { get; set; }

    public override string ToString()
    {
      return base.ToString() + "(alpha: " + Alpha + ", red: " + Red + ", green: " + Green + ", blue: " + Blue + ")";
    }
  }
}
