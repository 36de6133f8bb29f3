using System.Collections.Generic;
using System.Reflection;

namespace Fenvero.RoSyVision.Core.Editor.Palette {
    /// <summary>
    /// A palette holding its entries in a list; the active tool entry is the selected one.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class BasicPalette : IPalette {
        private readonly List<IPaletteEntry> entries = new List<IPaletteEntry>();
        private IToolEntry activeTool;

        public event PaletteToolEventHandler ActiveToolChanged;

        public virtual IToolEntry DefaultEntry { get; set; }

        /// <summary>
        /// Setting it marks the new entry selected and the old one not, and always raises
        /// <see cref="ActiveToolChanged"/>: the edit domain takes its tool from that event, also
        /// when the same entry is set again.
        /// </summary>
        public virtual IToolEntry ActiveTool {
            get { return activeTool; }
            set {
                if (activeTool != null && activeTool != value) {
                    activeTool.Selected = false;
                }
                activeTool = value;
                if (activeTool != null) {
                    activeTool.Selected = true;
                }
                if (ActiveToolChanged != null) {
                    ActiveToolChanged(this, activeTool);
                }
            }
        }

        public virtual IList<IPaletteEntry> Entries {
            get { return entries; }
        }
    }
}
