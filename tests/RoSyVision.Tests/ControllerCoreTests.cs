/*
 * Exercises four controller rules with minimal fakes: selection states in SelectionManager, policy
 * install and removal on a part, the dispatcher turning a move with a held button into a drag, and
 * PanManager clamping pans to the scrollable area. The nested Part, Target, Viewer and
 * RecordingTool types give the tests concrete subclasses to work on.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditParts;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Viewport;
using Xunit;

namespace RoSyVision.Tests
{
    /// <summary>
    /// Rules the selection, tool and pan jobs rest on (U1, U3, U5, H9).
    /// </summary>
    public class ControllerCoreTests
    {
        /// <summary>
        /// The smallest concrete part: a plain figure and no policies.
        /// </summary>
        private class Part : AbstractGraphicalEditPart
        {
            protected override IFigure CreateFigure() { return new Figure(); }
            protected override void CreateEditPolicies() { }
        }

        /// <summary>
        /// Answers its host as the target for any request.
        /// </summary>
        private class Target : AbstractEditPolicy
        {
            public override IEditPart GetTargetEditPart(IRequest request) { return Host; }
        }

        private class Viewer : GraphicalViewer { }

        [Fact]
        public void SelectionStatesFollowSelectAppendAndDeselect()
        {
            var manager = new SelectionManager(new Viewer());
            Part a = new Part(), b = new Part(), c = new Part();

            manager.Select(a);
            manager.AppendSelection(b);
            // Appending with false keeps b as the primary; c is only Selected.
            manager.AppendSelection(c, false);
            Assert.Equal(EditPartSelectionState.Selected, a.SelectionState);
            Assert.Equal(EditPartSelectionState.SelectedPrimary, b.SelectionState);
            Assert.Equal(EditPartSelectionState.Selected, c.SelectionState);

            // Deselecting the primary promotes the last remaining part.
            manager.Deselect(b);
            Assert.Equal(EditPartSelectionState.None, b.SelectionState);
            Assert.Equal(EditPartSelectionState.SelectedPrimary, c.SelectionState);

            // Select(null) clears the whole selection.
            manager.Select(null);
            Assert.Empty(manager.SelectedEditParts);
            Assert.Equal(EditPartSelectionState.None, a.SelectionState);
        }

        [Fact]
        public void PoliciesAnswerTargetAndNullInstallRemovesRole()
        {
            var part = new Part();
            part.InstallEditPolicy("role", new Target());
            Assert.Same(part, part.GetTargetEditPart(new Request("selection")));

            // Installing null under a role removes that role, so no policy answers the request any
            // more.
            part.InstallEditPolicy("role", null);
            Assert.Null(part.GetEditPolicy("role"));
            Assert.Null(part.GetTargetEditPart(new Request("selection")));
        }

        /// <summary>
        /// Records which handler the dispatcher calls instead of panning.
        /// </summary>
        private class RecordingTool : Fenvero.RoSyVision.Core.Editor.Tools.PanningZoomTool
        {
            public readonly List<string> Calls = new List<string>();
            public override void MouseMove(HandledMouseEventArgs e, IEditPartViewer v) { Calls.Add("move"); }
            public override void MouseDrag(MouseEventArgs e, IEditPartViewer v) { Calls.Add("drag"); }
        }

        [Fact]
        public void MoveWithButtonHeldReachesActiveToolAsDrag()
        {
            var domain = new EditDomain();
            var tool = new RecordingTool();
            domain.ActiveTool = tool;
            var dispatcher = new DomainEventDispatcher(domain, new Viewer());

            // With no button held, the event arrives as a move.
            dispatcher.DispatchMouseMove(new HandledMouseEventArgs(MouseButtons.None, 0, 1, 1, 0, false));
            var drag = new HandledMouseEventArgs(MouseButtons.Left, 0, 2, 2, 0, false);
            // With the left button held, the same kind of event arrives as a drag and is marked
            // handled.
            dispatcher.DispatchMouseMove(drag);

            Assert.Equal(new[] { "move", "drag" }, tool.Calls);
            Assert.True(drag.Handled);
        }

        [Fact]
        public void PanIsClampedToScrollableRange()
        {
            var viewer = new Viewer();
            var root = new ScalableRootEditPart();
            viewer.RootEditPart = root;
            var control = new Panel { ClientSize = new Size(100, 100), AutoScroll = true };
            control.CreateControl();
            ((ViewportFigure)root.Figure).Control = control;
            // 300 by 200 content in a 100 by 100 client area gives a scroll range of 0 to 200
            // across and 0 to 100 down, so (1000, -50) is clamped to (200, 0).
            control.AutoScrollMinSize = new Size(300, 200);
            var pan = new PanManager { Viewer = viewer };

            pan.PanTo(new Point(1000, -50));
            Assert.Equal(new Point(200, 0), pan.ViewLocation);

            // PageLeft moves by one client width, 100, taking x from 200 to 100.
            pan.Pan(PanManager.PanDirections.PageLeft);
            Assert.Equal(new Point(100, 0), pan.ViewLocation);
        }
    }
}
