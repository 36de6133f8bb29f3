/*
 * Base of palette entries: each holds a settable reference to its IPalette.
 */
using System.Reflection;


namespace Fenvero.RoSyVision.Core.Editor.Palette {
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public interface IPaletteEntry {
        IPalette Palette { get; set; }
    }
}
