/*
 * Drives the host-facing service as an embedding application would: it passes window handles for
 * the view and the overview, and most calls answer with a status code. CreateRoSyView puts a
 * RoSyControl into the view panel. The helper properties reach that control, its page and its
 * selection, so each test can check what a call changed. Calls without a view or drawing, or with
 * invalid input, answer -1. Calls that look up an item by its text answer 1 when it is found and 0
 * when not. Dispose destroys the view before the form goes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fenvero;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Editor.Tools;
using Fenvero.RoSyVision.Core.View.WinForms;
using Fenvero.RoSyVision.Etka.Controller;
using Fenvero.RoSyVision.Etka.Controller.EditPolicies;
using Fenvero.RoSyVision.Etka.Editor.Tools;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.WinForms.Editor;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Xunit;

namespace RoSyVision.Tests
{
    /// <summary>
    /// The service as a host drives it: a form with a panel for the view and one for the overview.
    /// </summary>
    public sealed class ServiceTests : IDisposable
    {
        private readonly Form form = new Form { Width = 800, Height = 500 };
        private readonly Panel viewPanel = new Panel { Dock = DockStyle.Fill };
        private readonly Panel overviewPanel = new Panel { Dock = DockStyle.Right, Width = 200 };
        private readonly IRoSyVisionService service = new RoSyVisionService();
        /// <summary>
        /// Each test gets its own copy, since loading a .zgd writes to it.
        /// </summary>
        private readonly string file = Samples.Copy("page.zgd");

        public ServiceTests()
        {
            // The overview panel is added second and so is docked first, leaving the rest of the
            // form to the fill-docked view panel.
            form.Controls.Add(viewPanel);
            form.Controls.Add(overviewPanel);
            form.Show();
        }

        public void Dispose()
        {
            // Runs while the panels it was given still exist, before form.Dispose takes them down.
            service.DestroyRoSyView();
            form.Dispose();
        }

        private RoSyControl View
        {
            // Single fails unless CreateRoSyView placed exactly one control in the panel.
            get { return viewPanel.Controls.OfType<RoSyControl>().Single(); }
        }

        private EtkaDocumentEditPart Page
        {
            get { return (EtkaDocumentEditPart)View.EditPartViewer.Contents; }
        }

        private IEditPart[] Selected
        {
            // A copied array, so later selection changes don't alter what a test already read.
            get { return View.EditPartViewer.SelectionProvider.SelectedEditParts.ToArray(); }
        }

        private TextEditPart Text(string text)
        {
            // First throws if no text matches. With duplicate texts, such as the sample's two "12"
            // lines, it takes the first child in order.
            return Page.Children.OfType<TextEditPart>().First(part => part.TextLine.Text == text);
        }

        private IGraphicalEditPart Part(int isn)
        {
            // The model's text is matched with the closing bracket, so "(Isn: 3)" does not match
            // an element printed as "(Isn: 30)".
            return (IGraphicalEditPart)Page.Children.First(part => part.Model.ToString().Contains("(Isn: " + isn + ")"));
        }

        private void Load(string path = null)
        {
            Assert.Equal(0, service.CreateRoSyView(viewPanel.Handle));
            Assert.Equal(0, service.LoadVELLELIXFile(path ?? file, 1));
            // Pumps messages so the loaded page is laid out before any check.
            Application.DoEvents();
        }

        [Fact]
        public void LoadAndUnloadADrawing()
        {
            Load();
            Assert.Equal(file, View.RoSyEditor.EditorInput);
            Assert.Equal(16, Page.Children.Count);
            // Another drawing, and unloading, over a selection.
            Assert.Equal(1, service.PerformSelectItem("12"));
            string other = Samples.Copy("page.zgd");
            Assert.Equal(0, service.LoadVELLELIXFile(other, 0));
            Assert.Equal(other, View.RoSyEditor.EditorInput);
            Assert.Equal(16, Page.Children.Count);
            Assert.Equal(1, service.PerformSelectItem("12"));
            // Unloading leaves the viewer with no contents.
            Assert.Equal(0, service.UnloadVELLELIXFile());
            Assert.Null(View.EditPartViewer.Contents);
            // A missing file answers -1 and shows no page.
            Assert.Equal(-1, service.LoadVELLELIXFile(file + ".missing", 0));
            Assert.Null(View.EditPartViewer.Contents);
        }

        [Fact]
        public void TheViewInTheHostWindowSizesShowsFocusesAndPaints()
        {
            Assert.Equal(0, service.CreateRoSyView(viewPanel.Handle));
            Assert.Equal(0, service.LoadVELLELIXFile(file, 0));
            // Loading alone does not give the view focus; only SetFocus below does.
            Assert.False(View.Focused);
            service.SetSize(400, 250);
            Application.DoEvents();
            Assert.Equal(new Size(400, 250), View.Size);
            // The page (200 x 120 mm) is fitted into the new size again.
            Assert.Equal(400, Page.Figure.TranslateToAbsolute(Page.Figure.Bounds).Width, 1);
            service.SetVisibility(0);
            Assert.False(View.Visible);
            service.SetVisibility(1);
            Assert.True(View.Visible);
            service.SetFocus();
            Assert.True(View.Focused);
            bool painted = false;
            View.Paint += (sender, e) => painted = true;
            service.PaintRoSy();
            // No message is pumped between PaintRoSy and the check, so the call has to raise Paint
            // directly.
            Assert.True(painted);
        }

        [Fact]
        public void BackgroundColourReachesThePageAndForegroundColourTheRootFigure()
        {
            Load();
            service.SetBackgroundColor(Color.Beige);
            // The background colour goes to the page figure, but the foreground colour goes to the
            // root edit part's figure.
            Assert.Equal(Color.Beige, Page.Figure.BackgroundColor);
            service.SetForegroundColor(Color.Navy);
            Assert.Equal(Color.Navy, ((IGraphicalEditPart)View.EditPartViewer.RootEditPart).Figure.ForegroundColor);
        }

        [Fact]
        public void PageFacts()
        {
            Load();
            // The page size comes back as one int, one value in the upper 16 bits and the other in
            // the lower 16.
            Assert.Equal((1417 << 16) | 2362, service.GetPageSize());
            Assert.Equal(2, service.GetPageHotSpots());
            // The two hotspot texts come back joined by a semicolon.
            Assert.Equal("12;7", service.GetPageHotSpotTexts());
        }

        [Fact]
        public void SelectingATextSelectsItsDependentsAndTellsTheMainText()
        {
            Load();
            string selected = null;
            Page.TextSelected += (sender, e) => selected = e.Text;
            // Selecting "12" raises TextSelected with that text and also selects component 30,
            // which the text depends on.
            Assert.Equal(1, service.PerformSelectItem("12"));
            Assert.Equal("12", selected);
            Assert.Contains(Selected, part => (part as TextEditPart)?.TextLine.Text == "12");
            Assert.Contains(Selected, part => part.Model.ToString().Contains("Isn: 30"));

            // With false, the earlier selection of "12" stays while "7" and its area 31 join it.
            Assert.Equal(1, service.PerformSelectItemX("7", false));
            Assert.Contains(Text("7"), Selected);
            Assert.Contains(Selected, part => (part as TextEditPart)?.TextLine.Text == "12");
            Assert.Contains(Part(31), Selected);
            // Deselecting "7" removes its area as well, while the rest stays.
            Assert.Equal(1, service.PerformDeselectItem("7"));
            Assert.DoesNotContain(Text("7"), Selected);
            Assert.DoesNotContain(Part(31), Selected);
            // An unknown text answers 0 and changes nothing.
            Assert.Equal(0, service.PerformSelectItem("99"));
            Assert.Equal(0, service.PerformDeselectAll());
            Assert.Empty(Selected);
        }

        [Fact]
        public void SimpleSelectionTakesAlongOnlyTheFirstStructure()
        {
            // Text A is in two structures, each with an area.
            Load(Samples.Write("area 31 3 0 0 10 0 10 10", "area 32 3 20 0 30 0 30 10",
                "text 33 12 20 4 4 0 \"A\" hs=1", "group 33 31", "group 33 32"));
            try
            {
                // finally resets the shared EtkaModel.Instance to Complex, so later tests start in
                // that mode even if an assertion here fails.
                Page.SelectionMode = EtkaSelectionMode.Simple;
                // In Simple mode, selecting A brings only area 31, from the first group record.
                Assert.Equal(1, service.PerformSelectItem("A"));
                Assert.Contains(Part(31), Selected);
                Assert.DoesNotContain(Part(32), Selected);
                Page.SelectionMode = EtkaSelectionMode.Complex;
                // Selecting A again in Complex mode adds area 32 from the second structure.
                Assert.Equal(1, service.PerformSelectItem("A"));
                Assert.Contains(Part(31), Selected);
                Assert.Contains(Part(32), Selected);
            }
            finally
            {
                EtkaModel.Instance.SelectionMode = EtkaSelectionMode.Complex;
            }
        }

        [Fact]
        public void AnUnreadableDrawingIsLoggedThroughTheMessageHandler()
        {
            var log = new MemoryAppender();
            // BasicConfigurator attaches the appender to the root logger, so it receives every
            // logger's events; finally detaches it again.
            BasicConfigurator.Configure(log);
            try
            {
                // Creating the view starts the program, which installs the message handler.
                Assert.Equal(0, service.CreateRoSyView(viewPanel.Handle));
                string broken = Samples.Write("bogus 1");
                Assert.Equal(-1, service.LoadVELLELIXFile(broken, 0));
                // Single fails if the message handler logged no event or more than one.
                LoggingEvent message = log.GetEvents().Single(e => e.LoggerName.EndsWith(".MessageHandler"));
                Assert.Equal(Level.Error, message.Level);
                Assert.Equal("ERR_INVALFORMAT_C " + broken + ":2: unknown record: bogus (return: 105, intern: 0)", message.RenderedMessage);
            }
            finally
            {
                ((Hierarchy)LogManager.GetRepository()).Root.RemoveAppender(log);
            }
        }

        [Fact]
        public void FixedSelectionSurvivesDeselectAllAndComponentAreasGetTheirPart()
        {
            Load();
            // A fixed text selection survives PerformDeselectAll.
            Assert.True(Page.AppendFixedTextSelection("7"));
            Assert.Equal(0, service.PerformDeselectAll());
            Assert.Contains(Text("7"), Selected);
            // An empty click through the default tool leaves the fixed selection as it is.
            var dispatcher = (IEventDispatcher)View.RoSyEditor.GetService(typeof(IEventDispatcher));
            // The press at (700, 400), where the page has no element, goes straight to the
            // editor's dispatcher service instead of through the control's handlers.
            dispatcher.DispatchMouseDown(new HandledMouseEventArgs(MouseButtons.Left, 1, 700, 400, 0, false));
            dispatcher.DispatchMouseUp(new HandledMouseEventArgs(MouseButtons.Left, 1, 700, 400, 0, false));
            Assert.Contains(Text("7"), Selected);

            // Components and areas both have models that are IMultiplePolygonApproximation.
            // Component 30 gets a ComponentEditPart and the other two get AreaEditParts, in
            // children order.
            var areas = Page.Children.Where(part => part.Model is Fenvero.RoSyVision.Model.Elements.IMultiplePolygonApproximation);
            Assert.Equal(new[] { "ComponentEditPart", "AreaEditPart", "AreaEditPart" }, areas.Select(part => part.GetType().Name));
        }

        [Fact]
        public void ColoursSelectableDisabledAndHighlighted()
        {
            Load();
            service.SetColor("7", Color.Lime, "");
            Assert.Equal(Color.Lime, Text("7").Figure.ForegroundColor);
            // Color.Empty takes back a colour set before.
            service.SetColor("7", Color.Empty, "");
            Assert.NotEqual(Color.Lime, Text("7").Figure.ForegroundColor);

            // Selection and hover colours and selectability reach the text's structure. A selection
            // colour given while the selection shows goes with it.
            Assert.Equal(1, service.PerformSelectItem("7"));
            // Set while "7" is selected, the colour shows on area 31 at once; after the deselect,
            // the area returns to its green fill.
            service.SetSelectionColor("7", Color.Orange, "");
            Assert.Equal(Color.Orange, Part(31).Figure.BackgroundColor);
            Assert.Equal(1, service.PerformDeselectItem("7"));
            Assert.Equal(Color.FromArgb(0, 160, 0).ToArgb(), Part(31).Figure.BackgroundColor.Value.ToArgb());
            // Color.Empty with a map name sets the hover colour map on the selection-feedback
            // policy of component 30, the structure of "12".
            service.SetHoverColor("12", Color.Empty, "hover.cmap");
            Assert.Equal("hover.cmap", ((ComponentSelectionEditPolicy)Part(30).GetEditPolicy("Selection Feedback")).HoverColorMap);

            // Turning selectability off for the text reaches its area 31 too.
            service.SetSelectable("7", false);
            Assert.False(Text("7").IsSelectable);
            Assert.False(Part(31).IsSelectable);
            service.SetSelectable("7", true);
            Assert.True(Text("7").IsSelectable);
            // DisableItem answers 1 for a known text and makes it unselectable; an unknown text
            // answers 0.
            Assert.Equal(1, service.DisableItem("7"));
            Assert.False(Text("7").IsSelectable);
            Assert.Equal(0, service.DisableItem("99"));

            Assert.Equal(1, service.HighlightItem("12", true));
            Assert.Equal(0, service.HighlightItem("99", true));
        }

        [Fact]
        public void GraphicsOnlyHidesTheTexts()
        {
            Load();
            // 1 hides the text figures and 0 shows them again.
            Assert.Equal(0, service.SetGraphicOnly(1));
            Assert.False(Text("7").Figure.IsVisible);
            Assert.Equal(0, service.SetGraphicOnly(0));
            Assert.True(Text("7").Figure.IsVisible);
        }

        [Fact]
        public void HotspotSizeGrowsTheHotspotCircles()
        {
            Load();
            // Set before the resize, so the check after it shows the tooltip is still there.
            service.SetToolTipText("12", "Part twelve");
            // The circle of text 20 has radius 4.5 around (63, 82); 2 mm more make it 13 mm wide.
            Assert.Equal(new RectangleF(58.5f, 77.5f, 9, 9), Part(50).Figure.Bounds);
            Assert.Equal(0, service.SetHSSize(200));
            Application.DoEvents();
            Assert.Equal(new RectangleF(56.5f, 75.5f, 13, 13), Part(50).Figure.Bounds);
            Assert.Equal("Part twelve", Page.getToolTip(Text("12").Figure));
            Assert.Equal(0, service.UnloadVELLELIXFile());
            // Without a drawing, SetHSSize answers -1.
            Assert.Equal(-1, service.SetHSSize(200));
        }

        [Fact]
        public void ToolTipsOfTextsAndGraphicsAnswerFromTheStore()
        {
            Load();
            service.SetToolTipText("12", "Part twelve");
            Assert.Equal("Part twelve", Page.getToolTip(Text("12").Figure));
            // The tooltip of "12" also answers for component 30, a graphic in its structure.
            Assert.Equal("Part twelve", Page.getToolTip(Part(30).Figure));
            service.SetToolTipText("12", "");
            // An empty tooltip text clears the entry, and getToolTip then returns null.
            Assert.Null(Page.getToolTip(Text("12").Figure));
        }

        [Fact]
        public void DependentTexts()
        {
            Load();
            // The loaded file's path or an empty string finds the text, while another file name
            // gives an empty string. The all-texts call joins text=dependent pairs with newlines.
            Assert.Equal("12", service.GetDependentElementText(file, "12"));
            Assert.Equal("7", service.GetDependentElementText("", "7"));
            Assert.Equal("", service.GetDependentElementText("other.zgd", "7"));
            Assert.Equal("12=12\n7=7", service.GetAllDependentElementTexts(file));
        }

        [Fact]
        public void ZoomRangeLevelsAndPageZoom()
        {
            Load();
            Assert.Equal(0, service.DefineZoomRange(50, 400, 100));
            // A reversed range or a zero third argument answers -1.
            Assert.Equal(-1, service.DefineZoomRange(400, 50, 100));
            Assert.Equal(-1, service.DefineZoomRange(50, 400, 0));
            Assert.Equal(200, service.SetZoomLevel(0, 200));
            Assert.Equal(200, service.GetPageZoom());
            // Mode 3 gives a zoom other than 200, and GetPageZoom reports that value afterwards;
            // mode 7 is rejected.
            int fitPage = service.SetZoomLevel(3, 0);
            Assert.NotEqual(200, fitPage);
            Assert.Equal(fitPage, service.GetPageZoom());
            Assert.Equal(-1, service.SetZoomLevel(7, 0));
        }

        [Fact]
        public void ToolsAreActivatedById()
        {
            Load();
            var domain = View.RoSyEditor.EditDomain;
            Assert.IsType<PanningZoomTool>(domain.ActiveTool);
            // Id 1 selects the Etka selection tool. Turning the magnifier off returns to the
            // PanningZoomTool, not to the tool active before.
            service.ActivateTool(1);
            Assert.IsType<EtkaSelectionTool>(domain.ActiveTool);
            service.PerformRectZoom();
            Assert.IsType<ZoomTool>(domain.ActiveTool);
            Assert.Equal(0, service.SetMagnifier(1));
            Assert.IsType<MagnifierTool>(domain.ActiveTool);
            Assert.Equal(0, service.SetMagnifier(0));
            Assert.IsType<PanningZoomTool>(domain.ActiveTool);
        }

        [Fact]
        public void OverviewShowsTheView()
        {
            // Without a view, CreateOverview answers -1.
            Assert.Equal(-1, service.CreateOverview(overviewPanel.Handle));
            Load();
            Assert.Equal(0, service.CreateOverview(overviewPanel.Handle));
            var overview = overviewPanel.Controls.OfType<OverviewControl>().Single();
            Assert.Same(View, overview.Editor);
            // A click in the overview centres the zoomed view there.
            Assert.Equal(400, service.SetZoomLevel(0, 400));
            Application.DoEvents();
            Point before = View.AutoScrollPosition;
            // OnMouseDown is protected, so reflection calls it on the overview with a press at
            // (150, 60) in overview pixels.
            var onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            onMouseDown.Invoke(overview, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 150, 60, 0) });
            Assert.NotEqual(before, View.AutoScrollPosition);
            // Zeros hide the overview control.
            service.ShowOverview(0, 0);
            Assert.False(overview.Visible);
        }

        [Fact]
        public void PreviewLoadsASecondDrawingInsideTheView()
        {
            Load();
            Assert.Equal(0, service.LoadPreviewFile(Samples.Copy("page.zgd")));
            // The preview is a second RoSyControl nested inside the view, with its own editor and
            // tool.
            var preview = View.Controls.OfType<RoSyControl>().Single();
            service.SetPreviewBounds(10, 20, 150, 100);
            Assert.Equal(new Rectangle(10, 20, 150, 100), preview.Bounds);
            Assert.IsType<EtkaPanningZoomTool>(preview.RoSyEditor.EditDomain.ActiveTool);
            service.SetPreviewToolTipText("7", "Seven");
            var previewPage = (EtkaDocumentEditPart)preview.EditPartViewer.Contents;
            // The preview keeps its own tooltips, looked up through its own page.
            Assert.Equal("Seven", previewPage.getToolTip(previewPage.Children.OfType<TextEditPart>().First(part => part.TextLine.Text == "7").Figure));
            // An empty path removes the preview, and a missing file answers -1 without creating
            // one.
            Assert.Equal(0, service.LoadPreviewFile(""));
            Assert.Empty(View.Controls.OfType<RoSyControl>());
            Assert.Equal(-1, service.LoadPreviewFile(Samples.Copy("page.zgd") + ".missing"));
            Assert.Empty(View.Controls.OfType<RoSyControl>());
        }

        [Fact]
        public void TextMessageIsShownOverTheView()
        {
            Load();
            Assert.Equal(0, service.ShowTextMessage("Loading", 1));
            var label = View.Controls.OfType<Label>().Single();
            Assert.True(label.Visible);
            Assert.Equal("Loading", label.Text);
            // An empty message with 0 hides the label without removing it.
            Assert.Equal(0, service.ShowTextMessage("", 0));
            Assert.False(label.Visible);
        }

        [Fact]
        public void CallsWithoutAViewOrADrawingFail()
        {
            // Before CreateRoSyView, loading and zoom queries answer -1, and a zero handle cannot
            // create a view. With a view but no drawing, selection answers -1, hotspot texts are
            // empty and GetInfo answers -1.
            Assert.Equal(-1, service.LoadVELLELIXFile(file, 0));
            Assert.Equal(-1, service.GetPageZoom());
            Assert.Equal(-1, service.CreateRoSyView(IntPtr.Zero));
            Assert.Equal(0, service.CreateRoSyView(viewPanel.Handle));
            Assert.Equal(-1, service.PerformSelectItem("12"));
            Assert.Equal("", service.GetPageHotSpotTexts());
            Assert.Equal(-1, service.GetInfo(0, 0));
        }
    }
}
