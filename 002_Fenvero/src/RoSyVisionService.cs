/*
 * Wraps a WinForms drawing control in a COM-visible service so that a host holding only window
 * handles can show a drawing, an overview and a preview inside its own windows, and can drive
 * zoom, tools, colours and item selection. Every public method runs its work through Call, which
 * logs any exception and turns it into the method's failure value, so the host gets -1, "" or
 * nothing instead of an exception. The View, DocumentPart and EtkaDocument properties throw when
 * their object is missing. That makes the order CreateRoSyView, then LoadVELLELIXFile, then the
 * drawing and item calls a precondition. The palette and both tooltip stores belong to the service
 * and outlive DestroyRoSyView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Fenvero.Properties;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditParts;
using Fenvero.RoSyVision.Core.Editor.Palette;
using Fenvero.RoSyVision.Core.Editor.Tools;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Etka.Controller;
using Fenvero.RoSyVision.Etka.Editor.Tools;
using Fenvero.RoSyVision.Etka.Vellelix.Core;
using Fenvero.RoSyVision.Etka.WinForms;
using Fenvero.RoSyVision.WinForms.Editor;
using Fenvero.Util.Logging;

namespace Fenvero
{
    /// <summary>
    /// The service a host program creates: it embeds the view (and an overview and a preview) in
    /// the host's windows and drives them. Results: 0 done, -1 could not (the reason is logged);
    /// calls on one item by text give 1 when the drawing has an item with that text, else 0.
    /// No exception reaches the host.
    /// </summary>
    [ComVisible(true)]
    [Guid("4B0E3C6A-5D21-4F7B-9A8E-2C6D1F0B7E53")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fenvero.RoSyVisionService")]
    public class RoSyVisionService : IRoSyVisionService
    {
        /// <summary>
        /// One logger named after this class, shared by all instances.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The main drawing control. It is null until CreateRoSyView and again after
        /// DestroyRoSyView, and is read through View so that a missing view throws.
        /// </summary>
        private RoSyControl view;
        private OverviewControl overview;
        /// <summary>
        /// A second drawing control placed inside the view by LoadPreviewFile; it is null while no
        /// preview is shown.
        /// </summary>
        private RoSyControl preview;
        /// <summary>
        /// Created lazily by ShowTextMessage as a child of the view.
        /// </summary>
        private Label messageLabel;
        /// <summary>
        /// Holds the four tools added in the constructor; it is attached to the view on creation
        /// and again on each tool change.
        /// </summary>
        private readonly BasicPalette palette = new BasicPalette();
        /// <summary>
        /// Tooltip texts by key for the main drawing and the preview. The providers set on the
        /// document parts read these stores at lookup time, so later changes apply without a
        /// reload.
        /// </summary>
        private readonly Dictionary<string, string> toolTips = new Dictionary<string, string>();
        private readonly Dictionary<string, string> previewToolTips = new Dictionary<string, string>();

        public RoSyVisionService()
        {
            // Only a culture with a non-empty name replaces the UI culture, so the invariant
            // culture, whose name is empty, leaves the thread's culture as it is.
            CultureInfo culture = Settings.Default.DebugCulture;
            if (culture != null && culture.Name.Length > 0)
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            // The tool ids of ActivateTool; the first entry is the default tool.
            AddTool(0, typeof(PanningZoomTool));
            AddTool(1, typeof(EtkaSelectionTool));
            AddTool(2, typeof(ZoomTool));
            AddTool(3, typeof(MagnifierTool));
            // Entry 0 is the PanningZoomTool, added first.
            palette.DefaultEntry = (IToolEntry)palette.Entries[0];
            log.Info(Settings.Default.ApplicationName + ": service created");
        }

        private void AddTool(int toolId, Type toolClass)
        {
            // SelectTool matches against the id stored in the entry, not against the entry's
            // position in the list.
            palette.Entries.Add(new myToolStripEntry(toolId, toolClass, palette));
        }

        #region helpers

        /// <summary>
        /// Runs action and returns its value. Any exception is logged under member and replaced by
        /// failed, so the host sees -1 or "" rather than an exception; the precondition exceptions
        /// below (no view, no drawing) also end here.
        /// </summary>
        private static T Call<T>(string member, T failed, Func<T> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                log.Error(member + " failed: " + e.Message, e);
                return failed;
            }
        }

        /// <summary>
        /// The void variant drops the dummy 0 result, so a failing void method leaves only the log
        /// entry.
        /// </summary>
        private static void Call(string member, MethodInvoker action)
        {
            Call(member, 0, () => { action(); return 0; });
        }

        /// <summary>
        /// Throws before CreateRoSyView and after DestroyRoSyView; inside Call this makes the
        /// method answer its failure value.
        /// </summary>
        private RoSyControl View
        {
            get
            {
                if (view == null)
                {
                    throw new InvalidOperationException("There is no view: call CreateRoSyView first");
                }
                return view;
            }
        }

        /// <summary>
        /// Throws when the viewer's contents aren't an Etka document part, for instance when no
        /// file is loaded.
        /// </summary>
        private EtkaDocumentEditPart DocumentPart
        {
            get
            {
                EtkaDocumentEditPart documentPart = View.EditPartViewer.Contents as EtkaDocumentEditPart;
                if (documentPart == null)
                {
                    throw new InvalidOperationException("No drawing is loaded");
                }
                return documentPart;
            }
        }

        private EtkaDocument EtkaDocument
        {
            get
            {
                EtkaDocument document = DocumentPart.EtkaDocument;
                if (document == null)
                {
                    throw new InvalidOperationException("The drawing has no Etka page");
                }
                return document;
            }
        }

        /// <summary>
        /// Assumes the viewer's root part is a ScalableRootEditPart; any other root makes the cast
        /// throw.
        /// </summary>
        private ZoomManager ZoomManager
        {
            get { return ((ScalableRootEditPart)View.EditPartViewer.RootEditPart).ZoomManager; }
        }

        /// <summary>
        /// Control.FromHandle answers null for a handle that belongs to no WinForms control of this
        /// process, so the host must pass the handle of a control living in this process.
        /// </summary>
        private static Control ControlOf(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                throw new ArgumentException("No window of this process: " + hWnd);
            }
            return control;
        }

        private static RoSyControl CreateControl(Control parent)
        {
            // Dock None means the size follows SetSize or SetPreviewBounds, not the parent's
            // layout.
            var control = new RoSyControl { RoSyEditor = new EtkaRoSyEditor(), Dock = DockStyle.None };
            parent.Controls.Add(control);
            return control;
        }

        private static string Answer(Dictionary<string, string> store, string key)
        {
            string text;
            // A null key and an unknown key both answer null.
            return key != null && store.TryGetValue(key, out text) ? text : null;
        }

        private static void Store(Dictionary<string, string> store, string key, string text)
        {
            // A null or empty text removes the key instead of storing an empty tooltip. A null key
            // makes the dictionary throw, which Call logs.
            if (string.IsNullOrEmpty(text))
            {
                store.Remove(key);
            }
            else
            {
                store[key] = text;
            }
        }

        private static Color? ColorOrNull(Color color)
        {
            // Only Color.Empty maps to null; Color.Black or a transparent colour is passed on as
            // given.
            return color.IsEmpty ? (Color?)null : color;
        }

        private static string MapOrNull(string colorMap)
        {
            // Turns "" into null, so the document part gets a single form for "no map".
            return string.IsNullOrEmpty(colorMap) ? null : colorMap;
        }

        private void SelectTool(int toolId)
        {
            // This is a linear search by ToolId. The palette is attached to the view before the
            // tool is activated, and an id with no entry throws; for example, 7 throws when the
            // tools are 0 to 3.
            foreach (object entry in palette.Entries)
            {
                myToolStripEntry toolEntry = entry as myToolStripEntry;
                if (toolEntry != null && toolEntry.ToolId == toolId)
                {
                    View.Palette = palette;
                    palette.ActiveTool = toolEntry;
                    return;
                }
            }
            throw new ArgumentOutOfRangeException("toolId", toolId, "No such tool");
        }

        private List<TextEditPart> TextParts(string text)
        {
            List<TextEditPart> parts = new List<TextEditPart>();
            // Only direct children of the document part are checked. Texts are compared ignoring
            // case under the invariant culture, so "a12" finds "A12". A null text throws on
            // text.Equals.
            foreach (IEditPart child in DocumentPart.Children)
            {
                TextEditPart part = child as TextEditPart;
                if (part != null && text.Equals(part.TextLine.Text, StringComparison.InvariantCultureIgnoreCase))
                {
                    parts.Add(part);
                }
            }
            return parts;
        }

        private string ForShownFile(string vellelixFile, Func<string> answer)
        {
            // When a file is given, the answer is "" unless its full path equals that of the
            // loaded input. The comparison is ordinal and case-sensitive, so paths that differ
            // only in case count as different. A null or empty file skips the check.
            if (!string.IsNullOrEmpty(vellelixFile)
                && !string.Equals(System.IO.Path.GetFullPath(vellelixFile), System.IO.Path.GetFullPath(View.RoSyEditor.EditorInput ?? "")))
            {
                return "";
            }
            return answer();
        }

        #endregion

        #region view

        public void SetBackgroundColor(Color bgColor)
        {
            Call("SetBackgroundColor", () =>
            {
                // The colour goes to three places: the control, a viewer property and the page
                // figure, which is repainted at once.
                View.BackColor = bgColor;
                View.EditPartViewer.SetProperty("Figures_Document_BackgroundColor", bgColor);
                var page = View.EditPartViewer.Contents as IGraphicalEditPart;
                if (page != null)
                {
                    page.Figure.BackgroundColor = bgColor;
                    page.Figure.Repaint();
                }
            });
        }

        public void SetForegroundColor(Color fgColor)
        {
            Call("SetForegroundColor", () => { View.ForeColor = fgColor; });
        }

        public int CreateRoSyView(IntPtr hWndOwner)
        {
            return Call("CreateRoSyView", -1, () =>
            {
                // ControlOf throws for a foreign handle before any field changes.
                Control owner = ControlOf(hWndOwner);
                view = CreateControl(owner);
                // Only the owner's client size at this moment is taken; later size changes need
                // SetSize.
                view.Size = owner.ClientSize;
                view.Palette = palette;
                return 0;
            });
        }

        public void SetSize(int w, int h)
        {
            Call("SetSize", () => { View.Size = new Size(w, h); });
        }

        public void SetVisibility(int nSetVisible)
        {
            Call("SetVisibility", () => { View.Visible = nSetVisible != 0; });
        }

        public void SetFocus()
        {
            Call("SetFocus", () => { View.Focus(); });
        }

        public void DestroyRoSyView()
        {
            Call("DestroyRoSyView", () =>
            {
                // Disposes overview, preview and view. The message label is a child of the view,
                // and WinForms disposes it with the view. Clearing the fields makes later calls
                // fail through View and lets CreateRoSyView run again.
                if (overview != null)
                {
                    overview.Dispose();
                }
                if (preview != null)
                {
                    preview.Dispose();
                }
                if (view != null)
                {
                    view.Dispose();
                }
                overview = null;
                preview = null;
                view = null;
                messageLabel = null;
            });
        }

        public void PaintRoSy()
        {
            // Refresh invalidates the control and paints it synchronously.
            Call("PaintRoSy", () => { View.Refresh(); });
        }

        #endregion

        #region overview

        public int CreateOverview(IntPtr HwndOwner)
        {
            return Call("CreateOverview", -1, () =>
            {
                // View is read first, so with no view that failure is reported before the handle
                // is checked.
                RoSyControl editor = View;
                Control owner = ControlOf(HwndOwner);
                overview = new OverviewControl { Size = owner.ClientSize };
                overview.Editor = editor;
                owner.Controls.Add(overview);
                return 0;
            });
        }

        public void SetOverviewSize(int w, int h)
        {
            // This method and the other overview calls need CreateOverview first; with no overview
            // they only log the failure.
            Call("SetOverviewSize", () => { overview.Size = new Size(w, h); });
        }

        public void ShowOverview(int mode, int setFocus)
        {
            Call("ShowOverview", () =>
            {
                overview.Visible = mode != 0;
                if (setFocus != 0)
                {
                    overview.Focus();
                }
            });
        }

        public void PaintOverview()
        {
            Call("PaintOverview", () => { overview.Refresh(); });
        }

        public void SetOverviewFocus()
        {
            Call("SetOverviewFocus", () => { overview.Focus(); });
        }

        #endregion

        #region zoom and tools

        public int DefineZoomRange(int minZoom, int maxZoom, int zoomIncr)
        {
            return Call("DefineZoomRange", -1, () =>
            {
                // For example, a max of 25 with a min of 400, or an increment of 0, is refused.
                if (maxZoom < minZoom || zoomIncr <= 0)
                {
                    throw new ArgumentOutOfRangeException("zoomIncr", "Expected min <= max and an increment above 0");
                }
                // Percent values become factors: min 25, max 400 and increment 25 give 0.25, 4.0
                // and 1.25. Dividing by 100.0 keeps the division from truncating.
                ZoomManager.ZoomRange = new DynamicZoomRange(minZoom / 100.0, maxZoom / 100.0, 1 + zoomIncr / 100.0);
                return 0;
            });
        }

        public int SetZoomLevel(int zoomLevel, int zoomValue)
        {
            return Call("SetZoomLevel", -1, () =>
            {
                ZoomManager zoomManager = ZoomManager;
                // Level 0 sets an explicit zoom, with zoomValue 150 giving 1.5. Levels 1 to 3 pick
                // the first three entries of ZoomLevelContributions.
                if (zoomLevel == 0)
                {
                    zoomManager.CurrentZoomValue = zoomValue / 100.0;
                }
                else if (zoomLevel >= 1 && zoomLevel <= 3)
                {
                    zoomManager.ZoomLevel = zoomManager.ZoomLevelContributions[zoomLevel - 1];
                }
                else
                {
                    throw new ArgumentOutOfRangeException("zoomLevel", zoomLevel, "Unknown zoom level");
                }
                // Answers the zoom in effect afterwards as a percent. Math.Round rounds halves to
                // even, so 0.125 gives 12.
                return (int)Math.Round(zoomManager.CurrentZoomValue * 100);
            });
        }

        public int GetPageZoom()
        {
            return Call("GetPageZoom", -1, () => (int)Math.Round(ZoomManager.CurrentZoomValue * 100));
        }

        public void ActivateTool(Int32 toolId)
        {
            Call("ActivateTool", () => SelectTool(toolId));
        }

        public void PerformRectZoom()
        {
            // Tool 2 is the ZoomTool; failures are logged under ActivateTool.
            ActivateTool(2);
        }

        public int SetMagnifier(int mode)
        {
            return Call("SetMagnifier", -1, () =>
            {
                // A non-zero mode chooses the MagnifierTool (3); zero goes back to the
                // PanningZoomTool (0).
                SelectTool(mode != 0 ? 3 : 0);
                return 0;
            });
        }

        #endregion

        #region drawing

        public int LoadVELLELIXFile(string VELLELIXFilePath, int setFocus)
        {
            return Call("LoadVELLELIXFile", -1, () =>
            {
                RoSyControl control = View;
                // On a failed load the input is reset to none before the exception goes on to
                // Call, which answers -1.
                try
                {
                    control.SetEditorInput(VELLELIXFilePath);
                }
                catch (Exception)
                {
                    control.SetEditorInput(null);
                    throw;
                }
                // Each load makes a new document part, so the provider is attached again; it reads
                // toolTips at lookup time.
                DocumentPart.ToolTipProvider = key => Answer(toolTips, key);
                if (setFocus != 0)
                {
                    control.Focus();
                }
                return 0;
            });
        }

        public int UnloadVELLELIXFile()
        {
            return Call("UnloadVELLELIXFile", -1, () =>
            {
                View.SetEditorInput(null);
                return 0;
            });
        }

        public int LoadPreviewFile(string VELLELIXFilePath)
        {
            return Call("LoadPreviewFile", -1, () =>
            {
                RoSyControl parent = View;
                // The old preview is always dropped first, so an empty path just removes it and
                // answers 0.
                if (preview != null)
                {
                    preview.Dispose();
                }
                preview = null;
                if (string.IsNullOrEmpty(VELLELIXFilePath))
                {
                    return 0;
                }
                // The preview is a child of the main view. It is brought to the front so it is
                // drawn over the drawing, and its default tool is a panning tool.
                preview = CreateControl(parent);
                preview.RoSyEditor.EditDomain.DefaultTool = new EtkaPanningZoomTool();
                preview.BringToFront();
                try
                {
                    preview.SetEditorInput(VELLELIXFilePath);
                }
                catch (Exception)
                {
                    // After a failed load the half-built preview is disposed and cleared, leaving
                    // no preview.
                    preview.Dispose();
                    preview = null;
                    throw;
                }
                var previewPart = preview.EditPartViewer.Contents as EtkaDocumentEditPart;
                // No provider is set when the preview contents aren't an Etka document part.
                if (previewPart != null)
                {
                    previewPart.ToolTipProvider = key => Answer(previewToolTips, key);
                }
                return 0;
            });
        }

        public void SetPreviewBounds(int x, int y, int width, int height)
        {
            // Needs a preview from LoadPreviewFile; with none, the call is only logged.
            Call("SetPreviewBounds", () => { preview.Bounds = new Rectangle(x, y, width, height); });
        }

        public void SetPreviewToolTipText(string key, string toolTip)
        {
            Call("SetPreviewToolTipText", () => Store(previewToolTips, key, toolTip));
        }

        public int GetInfo(int what, int msgId)
        {
            log.Warn("GetInfo is not available");
            return -1;
        }

        public int SetInfo(int what, IntPtr data)
        {
            log.Warn("SetInfo is not available");
            return -1;
        }

        public void Show3dView(bool visible)
        {
            log.Warn("Show3dView is not available");
        }

        public int GetPageSize()
        {
            return Call("GetPageSize", -1, () =>
            {
                var size = EtkaDocument.ImageSize;
                // Packs the image size into one int, with the height in the upper 16 bits and the
                // width in the lower 16: 800 by 600 gives (600 << 16) | 800 = 39322400. The width
                // keeps only its low 16 bits.
                return ((int)size.Height << 16) | ((int)size.Width & 0xFFFF);
            });
        }

        public int GetPageHotSpots()
        {
            return Call("GetPageHotSpots", -1, () => EtkaDocument.NumberHotspots);
        }

        public String GetPageHotSpotTexts()
        {
            // The hotspot texts are joined with ";"; the answer is "" on failure.
            return Call("GetPageHotSpotTexts", "", () => string.Join(";", EtkaDocument.GetHotspotTexts()));
        }

        public int SetHSSize(int incrORdecr)
        {
            return Call("SetHSSize", -1, () =>
            {
                EtkaDocument document = EtkaDocument;
                document.HotSpotSizeFactor = incrORdecr;
                // The elements are read again, so the figures take the new circles.
                document.VellelixElementLoader = null;
                View.EditPartViewer.SetContents(document);
                // SetContents builds a new document part, so the tooltip provider has to be
                // attached again.
                DocumentPart.ToolTipProvider = key => Answer(toolTips, key);
                return 0;
            });
        }

        public int SetGraphicOnly(int mode)
        {
            return Call("SetGraphicOnly", -1, () =>
            {
                // Any non-zero mode turns graphics-only on.
                DocumentPart.ShowOnlyGraphics = mode != 0;
                return 0;
            });
        }

        public void SetToolTipText(string key, string toolTip)
        {
            Call("SetToolTipText", () => Store(toolTips, key, toolTip));
        }

        public string GetDependentElementText(string vellelixFile, string text)
        {
            return Call("GetDependentElementText", "", () =>
                ForShownFile(vellelixFile, () => string.Join(";", DocumentPart.GetDependentElementTexts(text))));
        }

        public string GetAllDependentElementTexts(string vellelixFile)
        {
            return Call("GetAllDependentElementTexts", "", () => ForShownFile(vellelixFile, () =>
            {
                List<string> lines = new List<string>();
                // Each entry becomes "key=a;b", and entries are joined with "\n": A1 with B1 and
                // B2, plus A2 with C, give "A1=B1;B2\nA2=C".
                foreach (KeyValuePair<string, ICollection<string>> entry in DocumentPart.GetAllDependentElementTexts())
                {
                    lines.Add(entry.Key + "=" + string.Join(";", entry.Value));
                }
                return string.Join("\n", lines);
            }));
        }

        public int ShowTextMessage(string msgText, int bDoUpdate)
        {
            return Call("ShowTextMessage", -1, () =>
            {
                RoSyControl control = View;
                // The label is made once and then reused.
                if (messageLabel == null)
                {
                    messageLabel = new Label { AutoSize = true, BorderStyle = BorderStyle.FixedSingle, BackColor = SystemColors.Info };
                    control.Controls.Add(messageLabel);
                }
                messageLabel.Text = msgText ?? "";
                // A null or empty text hides the label rather than showing an empty box.
                messageLabel.Visible = !string.IsNullOrEmpty(msgText);
                // Centres the label in the view: an 800 by 600 client area and a 200 by 20 label
                // give (300, 290).
                messageLabel.Location = new Point((control.ClientSize.Width - messageLabel.Width) / 2,
                                                  (control.ClientSize.Height - messageLabel.Height) / 2);
                // Puts the label above the preview and the view's other children.
                messageLabel.BringToFront();
                if (bDoUpdate != 0)
                {
                    // A non-zero bDoUpdate repaints the view at once.
                    control.Refresh();
                }
                return 0;
            });
        }

        #endregion

        #region items

        public int PerformSelectItem(string itemText)
        {
            // Answers 1 or 0 from SelectText's result.
            return Call("PerformSelectItem", -1, () => DocumentPart.SelectText(itemText) ? 1 : 0);
        }

        public int PerformSelectItemX(string itemText, Boolean bDeselectOthers)
        {
            // The flag is inverted before it reaches SelectText, so true for bDeselectOthers
            // passes false.
            return Call("PerformSelectItemX", -1, () => DocumentPart.SelectText(itemText, !bDeselectOthers) ? 1 : 0);
        }

        public int PerformDeselectItem(string itemText)
        {
            return Call("PerformDeselectItem", -1, () => DocumentPart.DeselectText(itemText) ? 1 : 0);
        }

        public int PerformDeselectAll()
        {
            return Call("PerformDeselectAll", -1, () =>
            {
                // Answers 0 whenever a drawing is loaded.
                DocumentPart.DeselectAll();
                return 0;
            });
        }

        public void SetColor(string itemText, Color color, string colorMap)
        {
            // An empty colour and an empty map both reach the document part as null.
            Call("SetColor", () => DocumentPart.SetColor(itemText, ColorOrNull(color), MapOrNull(colorMap)));
        }

        public void SetSelectionColor(string itemText, Color color, string colorMap)
        {
            Call("SetSelectionColor", () => DocumentPart.SetSelectionColor(itemText, ColorOrNull(color), MapOrNull(colorMap)));
        }

        public void SetHoverColor(string itemText, Color color, string colorMap)
        {
            Call("SetHoverColor", () => DocumentPart.SetHoverColor(itemText, ColorOrNull(color), MapOrNull(colorMap)));
        }

        public void SetSelectable(string itemText, Boolean isSelectable)
        {
            Call("SetSelectable", () => DocumentPart.SetSelectable(itemText, isSelectable));
        }

        public int DisableItem(string itemToDisable)
        {
            return Call("DisableItem", -1, () =>
            {
                int found = 0;
                foreach (TextEditPart part in TextParts(itemToDisable))
                {
                    // Every matching part is disabled. The answer is 1 if at least one part
                    // matched, else 0; nothing here enables a part again.
                    part.Figure.IsEnabled = false;
                    found = 1;
                }
                return found;
            });
        }

        public int HighlightItem(String itemToHighlight, Boolean doHightlight)
        {
            return Call("HighlightItem", -1, () =>
            {
                DocumentPart.DoHighlight(itemToHighlight, doHightlight);
                // The answer counts matching text parts after the highlight call and does not
                // depend on DoHighlight's outcome.
                return TextParts(itemToHighlight).Count > 0 ? 1 : 0;
            });
        }

        #endregion
    }
}
