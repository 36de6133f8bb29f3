/*
 * Builds the same viewer straight from the control library, without the service. It has a docked
 * view, an overview on the right, a tool strip with four tool buttons and two zoom action buttons,
 * and a status bar with position and selected-text labels. Everything that needs the editor is
 * wired in the EditorCreated handler: the palette, the status providers, the overview link and the
 * file from the first argument. It therefore runs only once an editor exists.
 */
using System;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Editor.Action;
using Fenvero.RoSyVision.Core.Editor.Tools;
using Fenvero.RoSyVision.Etka.Editor.Tools;
using Fenvero.RoSyVision.Etka.WinForms;
using Fenvero.RoSyVision.WinForms.Editor;
using Fenvero.RoSyVision.WinForms.Editor.Palette;
using Fenvero.RoSyVision.WinForms.Editor.StatusBar;

namespace RoSyViewer
{
    /// <summary>
    /// The control library in a .NET host: view, tool bar, overview and status bar.
    /// Usage: RoSyViewer.exe drawing.zgd
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "RoSyViewer", Width = 1000, Height = 650 };
            var view = new RoSyControl { RoSyEditor = new EtkaRoSyEditor(), Dock = DockStyle.Fill };
            var overview = new OverviewControl { Dock = DockStyle.Right, Width = 220 };
            var toolStrip = new ToolStrip();
            var statusStrip = new StatusStrip();
            var position = new ToolStripStatusLabel();
            var selectedText = new ToolStripStatusLabel();
            statusStrip.Items.AddRange(new ToolStripItem[] { position, selectedText });

            var palette = new WinFormsPalette();
            // The first tool, panning, is the palette's default entry.
            palette.DefaultEntry = AddTool(toolStrip, palette, "Pan", typeof(PanningZoomTool));
            AddTool(toolStrip, palette, "Select", typeof(EtkaSelectionTool));
            AddTool(toolStrip, palette, "Zoom", typeof(ZoomTool));
            AddTool(toolStrip, palette, "Magnifier", typeof(MagnifierTool));
            var zoomIn = new ToolStripButton("Zoom in");
            var zoomOut = new ToolStripButton("Zoom out");
            toolStrip.Items.AddRange(new ToolStripItem[] { zoomIn, zoomOut });
            // Created before the editor is, so that their actions are joined to it when it is.
            new ToolStripActionEntry(zoomIn, ActionConstants.ZoomIn, view);
            new ToolStripActionEntry(zoomOut, ActionConstants.ZoomOut, view);

            form.Controls.Add(view);
            form.Controls.Add(overview);
            form.Controls.Add(toolStrip);
            form.Controls.Add(statusStrip);

            // Setting the input inside this handler means the file is loaded into an editor that
            // already has its palette and providers.
            view.EditorCreated += editor =>
            {
                view.Palette = palette;
                new PositionProvider(view, position);
                new SelectedTextProvider(view, selectedText);
                overview.Editor = view;
                if (args.Length > 0)
                {
                    view.SetEditorInput(args[0]);
                }
            };
            Application.Run(form);
        }

        /// <summary>
        /// Each tool gets a button in the strip and an entry in the palette. The entry is told its
        /// palette and is returned so the caller can make it the default.
        /// </summary>
        private static ToolStripToolEntry AddTool(ToolStrip toolStrip, WinFormsPalette palette, string text, Type toolClass)
        {
            var button = new ToolStripButton(text);
            toolStrip.Items.Add(button);
            var entry = new ToolStripToolEntry(button, toolClass) { Palette = palette };
            palette.Entries.Add(entry);
            return entry;
        }
    }
}
