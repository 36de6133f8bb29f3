using System.Reflection;

using Fenvero.RoSyVision.Core.Editor.Palette;

namespace Fenvero.RoSyVision.WinForms.Editor.Palette
{
  /// <summary>
  /// Palette implementation using WindowsForms.
  /// </summary>
  [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
  public class WinFormsPalette : BasicPalette
  {
    #region constructors

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    public WinFormsPalette()
    {
    }

    #endregion
  }
}
