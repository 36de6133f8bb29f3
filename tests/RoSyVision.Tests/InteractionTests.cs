/*
 * Drives a RoSyControl on a real form with mouse, wheel and key events, then checks what it paints
 * and selects. The constructor builds a fresh form and control for each test. It shows the form,
 * opens a copy of the sample page and pumps messages, so layout and painting settle before any
 * input is raised. The helpers find an element's figure by its number and turn its bounds into
 * control coordinates, so input lands where the element is drawn. Shown renders the whole control
 * to a bitmap and reads one pixel at a drawing position. Dispose disposes the form, and with it
 * the control it holds.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Editor.Action;
using Fenvero.RoSyVision.Core.Editor.Tools;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Etka.Controller;
using Fenvero.RoSyVision.Etka.Editor.Tools;
using Fenvero.RoSyVision.Etka.WinForms;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.WinForms.Editor;
using Fenvero.RoSyVision.WinForms.Editor.Palette;
using Fenvero.RoSyVision.WinForms.Editor.StatusBar;
using Xunit;

namespace RoSyVision.Tests
{
    /// <summary>
    /// A <see cref="RoSyControl"/> with the Etka editor on a form, showing the sample page. The
    /// user's input is raised on the control as Windows Forms raises it, so it takes the program's
    /// path: the LightweightSystem, the DomainEventDispatcher and the active tool.
    /// </summary>
    public sealed class InteractionTests : IDisposable
    {
        /// <summary>
        /// Subclassing only opens the protected On... handlers, so input enters through the same
        /// methods a window message would reach, without a message loop or focus.
        /// </summary>
        private sealed class UserInput : RoSyControl
        {
            public void ClickAt(Point at, int clicks = 1)
            {
                // Each pass is one press and release, and the click count in the event args rises
                // with the pass. The second pass therefore reports two clicks and raises
                // OnMouseDoubleClick between down and up. With clicks = 3, the third pass raises
                // no double-click.
                for (int click = 1; click <= clicks; click++)
                {
                    var e = new MouseEventArgs(MouseButtons.Left, click, at.X, at.Y, 0);
                    OnMouseDown(e);
                    if (click == 2)
                        OnMouseDoubleClick(e);
                    OnMouseUp(e);
                }
            }

            /// <summary>
            /// No button and zero clicks, so tools see a plain move, not a drag.
            /// </summary>
            public void PointAt(Point at) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0)); }

            /// <summary>
            /// A delta of 120 is one notch of a standard wheel; the active tool decides what a
            /// notch does.
            /// </summary>
            public void Wheel(Point at, int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, delta)); }

            /// <summary>
            /// Only KeyDown is raised; no KeyPress or KeyUp follows.
            /// </summary>
            public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        }

        private readonly Form form = new Form { Width = 800, Height = 500 };
        /// <summary>
        /// Dock Fill makes the control take the form's whole client area, and the pixel and size
        /// checks below depend on that area.
        /// </summary>
        private readonly UserInput view = new UserInput { RoSyEditor = new EtkaRoSyEditor(), Dock = DockStyle.Fill };

        public InteractionTests()
        {
            form.Controls.Add(view);
            form.Show();
            // Each test opens its own copy, so no two tests share a file on disk.
            view.SetEditorInput(Samples.Copy("page.zgd"));
            // Pumps pending messages so the page is laid out and fitted before tests read bounds
            // or pixels.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private EtkaDocumentEditPart Page
        {
            // The cast throws if the editor shows anything but an Etka document.
            get { return (EtkaDocumentEditPart)view.EditPartViewer.Contents; }
        }

        /// <summary>Where the element with the given number in samples/page.vellelix is on the screen.</summary>
        private RectangleF OnScreen(int isn)
        {
            // Single throws unless exactly one child carries the number, so a missing or
            // duplicated element fails here. TranslateToAbsolute turns the figure's bounds, held
            // relative to its parent, into the control coordinates that mouse events use.
            IFigure figure = Page.Children.Cast<IGraphicalEditPart>().Single(part => ((Element)part.Model).Isn == isn).Figure;
            return figure.TranslateToAbsolute(figure.Bounds);
        }

        private Point On(int isn)
        {
            RectangleF bounds = OnScreen(isn);
            // The centre is rounded to even: X 100 with width 25 gives 112.5, which Point.Round
            // makes 112.
            return Point.Round(new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
        }

        /// <summary>The colour the control shows at a point of the drawing, given in millimetres.</summary>
        private static int Shown(RoSyControl control, float x, float y)
        {
            IFigure page = ((IGraphicalEditPart)control.EditPartViewer.Contents).Figure;
            // A zero-size rectangle carries the point. TranslateToParent moves it out of the page
            // figure's own drawing space, then TranslateToAbsolute moves it into control pixels.
            PointF at = page.TranslateToAbsolute(page.TranslateToParent(new RectangleF(x, y, 0, 0))).Location;
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                // Rendering the control shows the colours that selection and hover feedback
                // actually paint, not just the figures' properties.
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                // The cast truncates the fractional pixel, and a point outside the control makes
                // GetPixel throw.
                return bitmap.GetPixel((int)at.X, (int)at.Y).ToArgb();
            }
        }

        /// <summary>The raster under component 30, shown at (130, 69) beside the component.</summary>
        private static readonly int Raster = Color.FromArgb(0x30, 0x60, 0xc0).ToArgb();

        [Fact]
        public void ClickingAHotspotTextSelectsItsComponentOrAreaAndADoubleClickOpensIt()
        {
            string opened = null;
            Page.TextDoubleSelected += (sender, e) => opened = e.Text;
            // Text 20 ("12") belongs to component 30, text 22 ("7") to the green area 31.
            Assert.Equal(Raster, Shown(view, 130, 69));
            // Clicking text 20 paints component 30 red. Clicking text 22 then paints area 31 red
            // and restores the raster, so a single click replaces the selection rather than adding
            // to it.
            view.ClickAt(On(20));
            Assert.Equal(Color.Red.ToArgb(), Shown(view, 130, 69));
            view.ClickAt(On(22));
            Assert.Equal(Color.Red.ToArgb(), Shown(view, 25, 25));
            Assert.Equal(Raster, Shown(view, 130, 69));
            Assert.Null(opened);
            // Two clicks run one single click and then a pass that raises the double-click, so
            // opened is set only by that second pass.
            view.ClickAt(On(22), 2);
            Assert.Equal("7", opened);
        }

        [Fact]
        public void ClickingASelectedComponentAgainDeselectsItAndItsTexts()
        {
            // Component 30 belongs to the structures of texts 20 and 21. The selection tool toggles.
            view.RoSyEditor.EditDomain.ActiveTool = new EtkaSelectionTool();
            view.PointAt(On(30));
            view.ClickAt(On(30));
            Assert.Equal(Color.Red.ToArgb(), Shown(view, 130, 69));
            // Selecting component 30 also selects text 21, whose structure includes the component.
            Assert.Contains(Page.Children.Single(part => ((Element)part.Model).Isn == 21), view.EditPartViewer.SelectionProvider.SelectedEditParts);
            // The second click on the already selected component takes it off, along with every
            // part selected through it.
            view.ClickAt(On(30));
            Assert.Equal(Raster, Shown(view, 130, 69));
            Assert.Empty(view.EditPartViewer.SelectionProvider.SelectedEditParts);
        }

        [Fact]
        public void PointingAtAComponentShowsItsHoverColours()
        {
            view.PointAt(On(30));
            // Hovering paints the component blue; moving onto element 42 removes that feedback.
            Assert.Equal(Color.Blue.ToArgb(), Shown(view, 130, 69));
            view.PointAt(On(42)); // the middle of the frame, where nothing is
            Assert.Equal(Raster, Shown(view, 130, 69));
        }

        [Fact]
        public void AWheelStepAndThePlusKeyZoomIn()
        {
            // PanningZoomTool is the tool active after the page opens.
            Assert.IsType<PanningZoomTool>(view.RoSyEditor.EditDomain.ActiveTool);
            float width = OnScreen(10).Width;
            view.Wheel(On(10), 120);
            // One wheel notch doubles element 10's on-screen width and Keys.Add doubles it again.
            // The third argument compares to two decimal places.
            Assert.Equal(2 * width, OnScreen(10).Width, 2);
            view.Key(Keys.Add);
            Assert.Equal(4 * width, OnScreen(10).Width, 2);
        }

        [Fact]
        public void EscapeLeavesTheZoomToolForTheDefaultTool()
        {
            view.RoSyEditor.EditDomain.ActiveTool = new ZoomTool();
            view.Key(Keys.Escape);
            Assert.IsType<PanningZoomTool>(view.RoSyEditor.EditDomain.ActiveTool);
        }

        [Fact]
        public void TheStatusBarShowsThePointerPositionAndTheSelectedText()
        {
            var position = new ToolStripStatusLabel();
            var selected = new ToolStripStatusLabel();
            // Neither provider is kept in a variable. The test relies on each one hooking the
            // control and its label when it is constructed.
            new PositionProvider(view, position);
            new SelectedTextProvider(view, selected);
            view.PointAt(On(20));
            // The position of text 20's centre shows with two decimals. Rounding can land on
            // either neighbouring value, so X may read 62 or 63 and Y 81 or 82.
            Assert.Matches(@"^X: 6[23]\.\d\d  Y: 8[12]\.\d\d$", position.Text);
            view.ClickAt(On(22), 2);
            Assert.Equal("7 (7++)", selected.Text);
        }

        [Fact]
        public void TheToolBarChoosesAToolAndZoomsIn()
        {
            // Built as examples/RoSyViewer builds it: the entries come before the editor does.
            var control = new RoSyControl { RoSyEditor = new EtkaRoSyEditor(), Dock = DockStyle.Fill };
            var select = new ToolStripButton("Select");
            var zoomIn = new ToolStripButton("Zoom in");
            var palette = new WinFormsPalette();
            palette.Entries.Add(new ToolStripToolEntry(select, typeof(EtkaSelectionTool)) { Palette = palette });
            // The entry object is dropped; the zoom button works only through the link to the
            // control that its constructor makes.
            new ToolStripActionEntry(zoomIn, ActionConstants.ZoomIn, control);
            var toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(new ToolStripItem[] { select, zoomIn });
            form.Controls.Add(control);
            form.Controls.Add(toolStrip);
            // Fill-docked controls share the space left after the others are docked, in reverse
            // z-order. Bringing this control to the front lays it out last, beside the tool strip
            // and over the fixture's own view.
            control.BringToFront();
            control.Palette = palette;
            control.SetEditorInput(Samples.Copy("page.zgd"));
            Application.DoEvents();

            select.PerformClick();
            Assert.IsType<EtkaSelectionTool>(control.RoSyEditor.EditDomain.ActiveTool);
            IFigure page = ((IGraphicalEditPart)control.EditPartViewer.Contents).Figure;
            float width = page.TranslateToAbsolute(page.Bounds).Width;
            zoomIn.PerformClick();
            // Only growth of the page width is checked, not a factor.
            Assert.True(page.TranslateToAbsolute(page.Bounds).Width > width);
        }

        [Fact]
        public void APlainEditorOpensAVellelixDrawingAndShowsItsElements()
        {
            var plain = new RoSyControl { RoSyEditor = new RoSyEditor(), Dock = DockStyle.Fill };
            form.Controls.Add(plain);
            plain.BringToFront();
            plain.SetEditorInput(Samples.Copy("page.vellelix"));
            Application.DoEvents();
            // A plain RoSyEditor opens the .vellelix sample with the same 16 elements, and area 31
            // paints its green fill at (25, 25).
            Assert.Equal(16, plain.EditPartViewer.Contents.Children.Count);
            Assert.Equal(Color.FromArgb(0, 160, 0).ToArgb(), Shown(plain, 25, 25));
            // An empty text paints nothing, and the other texts still paint.
            plain.SetEditorInput(Samples.Write("box 0 0 100 100", "text 24 10 10 5 4 0 \"\"", "text 25 30 30 5 4 0 \"I\""));
            Application.DoEvents();
            // The point lies on text 25, which must paint black even though text 24 before it is
            // empty.
            Assert.Equal(Color.Black.ToArgb(), Shown(plain, 32.5f, 32));
        }
    }
}
