/*
 * Groups palette entries and tracks two tool entries, the default one and the active one. A change
 * of active tool is reported through ActiveToolChanged as a palette plus a tool entry.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Fenvero.RoSyVision.Core.Editor.Palette {
    /// <summary>
    /// A pallete groups tools.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public interface IPalette {
        IToolEntry DefaultEntry { get; set; }

        [Obfuscation(Feature = "renaming")]
        IToolEntry ActiveTool { get; set; }

        [Obfuscation(Feature = "renaming")]
        IList<IPaletteEntry> Entries { get; }

        event PaletteToolEventHandler ActiveToolChanged;
    }
}
