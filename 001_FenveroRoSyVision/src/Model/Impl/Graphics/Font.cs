using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.RoSyVision.Model.Impl.Core;

namespace Fenvero.RoSyVision.Model.Impl.Graphics
{
  /// <summary>
  /// Plain font settings; the default constructor leaves the name null and the size at 0.
  /// </summary>
  public class Font : VisionObject, IFont
  {
    public string Name { get; set; }

    public double Size { get; set; }

    public bool Bold { get; set; }

    public bool Italic { get; set; }

    public double Slant { get; set; }

    public override string ToString()
    {
      return base.ToString() + "(" + Name + ", " + Size + (Bold ? ", bold" : "") + (Italic ? ", italic" : "") + ", slant: " + Slant + ")";
    }
  }
}
