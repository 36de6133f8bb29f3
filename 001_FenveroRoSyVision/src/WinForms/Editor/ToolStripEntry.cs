/*
 * Base for palette entries backed by a ToolStripItem: each click on the item is routed to the
 * abstract OnToolStripItemClick of the subclass. The ToolStripItem setter unhooks the previous
 * item before hooking the new one, so an entry is subscribed to at most one item. Dispose assigns
 * null to drop that subscription; Palette is just stored.
 */
using System;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.Editor.Palette;

using RSC = Fenvero.RoSyVision.Core;

namespace Fenvero.RoSyVision.WinForms.Editor {
    [System.Reflection.Obfuscation(ApplyToMembers = true, Feature = "renaming")] // prevent renaming members, but because class is public, renaming it inside has catastrophic consequences
    public abstract class ToolStripEntry : IPaletteEntry, IDisposable {
        public ToolStripEntry(ToolStripItem toolStripItem) {
            // Goes through the property so the Click handler is attached from construction.
            ToolStripItem = toolStripItem;
        }

        /*
         * A subclass overrides this method to be called when the associated
         * command is executed.
         */
        protected abstract void OnToolStripItemClick(object sender, EventArgs e);

        private IPalette palette;
        public IPalette Palette {
            get {
                return palette;
            }
            set {
                palette = value;
            }
        }

        private ToolStripItem toolStripItem;
        public ToolStripItem ToolStripItem {
            get {
                return toolStripItem;
            }
            set {
                // Reassigning the same item removes the handler and adds it back, so it still
                // fires once per click.
                if (toolStripItem != null) {
                    toolStripItem.Click -= OnToolStripItemClick;
                }
                toolStripItem = value;
                if (toolStripItem != null) {
                    toolStripItem.Click += OnToolStripItemClick;

                }
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ToolStripEntry() {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing) {
            // Only explicit Dispose detaches the Click handler.
            if (disposing) {
                ToolStripItem = null;
            }
        }
    }
}
