using System.Reflection;


namespace Fenvero.RoSyVision.Core.Editor.Palette {
    /// <summary>
    /// An entry into the pallete that provides tools that may be
    /// added to a viewer.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public interface IToolEntry : IPaletteEntry {
        /// <summary>
        /// Selected is a plain settable flag on the entry.
        /// </summary>
        bool Selected { get; set; }
        /// <summary>
        /// Produces the ITool object behind this entry.
        /// </summary>
        ITool CreateTool();
    }
}
