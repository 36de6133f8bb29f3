/*
 * Lets a left press on the viewer either select the edit part under the mouse or, once a drag
 * starts, pan the view, and adds wheel and keyboard zooming and keyboard panning. A left press
 * moves the tool from its initial state to SelectOrPan; starting a drag moves it to PanInProgress,
 * and the left release returns it to the initial state, selecting only if no pan happened. Pan and
 * zoom work through the PanManager and ZoomManager stored as properties on the current viewer, and
 * each feature is skipped when its manager is absent. The selectionPerformed flag keeps one press
 * from selecting more than once.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.Editor.Tools {
    /// <summary>
    /// An implementation of TargetingTool that selects editparts in an IEditPartViewer and
    /// has been augmented to enable panning and zooming on the viewer.
    /// </summary>
    [global::System.Reflection.Obfuscation(ApplyToMembers = false, Feature = "renaming")]
    public class PanningZoomTool : TargetingTool {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //==================================================================
        // Static Variables
        //==================================================================
        /// <summary>
        /// Defines a State where the user is in the process of panning the viewer with the hand cursor.
        /// </summary>
        protected static readonly State PanInProgress = new State();

        /// <summary>
        /// Defines a State where the user is about to select an edit part in the viewer.
        /// </summary>
        protected static readonly State SelectOrPan = new State();

        //==================================================================
        // Instance Variables
        //==================================================================
        private Point viewLocation;
        /// <summary>
        /// Set once a selection or open has been done for the current press; cleared on each left
        /// press and in Reset.
        /// </summary>
        private bool selectionPerformed;

        //==================================================================
        // Properties
        //==================================================================

        /// <inheritdoc/> */
        protected PanManager PanManager {
            get {
                // Looked up from the current viewer on every access, so it follows viewer changes;
                // null when the viewer holds no PanManager under that key.
                return this.CurrentViewer.GetProperty(PanManager.Key) as PanManager;
            }
        }

        /// <inheritdoc/> */
        protected ZoomManager ZoomManager {
            get {
                // With zooming disabled in settings this returns null, which turns off both wheel
                // and keyboard zooming below.
                if (!EditorSettings.Default.PanningZoomTool_ZoomEnabled) {
                    return null;
                }
                return this.CurrentViewer.GetProperty(ZoomManager.Key) as ZoomManager;
            }
        }

        /// <inheritdoc/> */
        protected override Cursor DefaultCursor {
            get {
                // While panning, the pan cursor replaces the normal cursor; RefreshCursor calls on
                // drag start and release pick up this change.
                if (IsInState(PanInProgress)) {
                    return EditorSettings.Default.PanningZoomTool_PanCursor;
                }
                return base.DefaultCursor;
            }

            set { base.DefaultCursor = value; }
        }

        protected override void Reset() {
            // Only the flag is cleared here, so the next release over an unchanged target can
            // select again.
            selectionPerformed = false;
        }

        /// <inheritdoc/> */
        protected override IRequest CreateTargetRequest() {
            return new SelectionRequest() {
                Type = CommandName
            };
        }

        /// <inheritdoc/> */
        protected override void UpdateTargetRequest() {
            // The request is reused and has its location updated to the current mouse location
            // before each target lookup.
            SelectionRequest request = (SelectionRequest)TargetRequest;
            request.Type = CommandName;
            request.Location = Location;
        }

        protected override string CommandName { get { return "selection"; } }

        /// <inheritdoc/> */
        protected override System.Predicate<IEditPart> TargetingConditional {
            // Edit parts that fail IsSelectable are not taken as targets.
            get { return this.IsSelectable; }
        }

        /// <summary>
        /// Returns true if the specified editpart can be selected by the tool.
        /// </summary>
        protected virtual bool IsSelectable(IEditPart editpart) {
            return editpart.IsSelectable;
        }

        /// <inheritdoc/> */
        protected override bool OnButtonDown(MouseButtons button) {
            // The state transition is evaluated last, so the state only changes when the button is
            // left and a pan manager exists; otherwise the press goes to the base tool.
            if (button == MouseButtons.Left &&
                (PanManager != null) &&
                StateTransition(StateInitial, SelectOrPan)) {
                // store the viewer position to calculate pan deltas later on
                viewLocation = PanManager.ViewLocation;

                // set the select position
                UpdateTargetRequest();

                // determine if the target has changed
                UpdateTargetUnderMouse();

                // reset the selection flag
                selectionPerformed = false;

                return true;
            }
            return base.OnButtonDown(button);
        }

        /// <inheritdoc/> */
        protected override bool OnButtonUp(MouseButtons button) {
            // The two release branches are exclusive by start state: after a pan the release only
            // restores the cursor and never selects.
            if (button == MouseButtons.Left &&
                StateTransition(PanInProgress, StateInitial)) {

                RefreshCursor();
                return true;
            }

            if (button == MouseButtons.Left &&
                StateTransition(SelectOrPan, StateInitial)) {

                // Holds the target found at the press, since OnMove does not update targets while
                // in SelectOrPan.
                IEditPart originalTarget = TargetEditPart;

                UpdateTargetUnderMouse();

                // Selection happens only if press and release hit the same part, e.g. pressing on
                // part A and releasing over part B selects nothing.
                if (ReferenceEquals(originalTarget, TargetEditPart)) {
                    PerformSelection();
                }

                return true;
            }
            return base.OnButtonUp(button);
        }

        /// <inheritdoc/> */
        protected override bool OnDoubleClick(MouseButtons button) {
            if (button == MouseButtons.Left) {
                // Marking the flag stops a release handled after this double-click from also
                // selecting, unless a new press clears it first.
                selectionPerformed = true;
                PerformOpen();
                return true;
            }
            return base.OnDoubleClick(button);
        }

        /// <inheritdoc/> */
        protected override bool OnMove() {
            // Hover handling: in the initial state each move refreshes the target under the mouse
            // and its feedback.
            if (IsInState(StateInitial)) {
                UpdateTargetRequest();
                UpdateTargetUnderMouse();
                ShowTargetFeedback();
                return true;
            }
            return base.OnMove();
        }

        /// <inheritdoc/> */
        protected override bool OnDragStarted() {
            // Returns false without calling the base tool when no press is pending, so drags in
            // other states are not handled here.
            if (StateTransition(SelectOrPan, PanInProgress)) {
                RefreshCursor();
                return true;
            }
            return false;
        }

        /// <inheritdoc/> */
        protected override bool OnDrag() {
            if (IsInState(PanInProgress) && PanManager != null) {
                // Pans to the stored location minus the drag offset, e.g. a start of (100, 50) and
                // a delta of (20, -10) pans to (80, 60), moving the view against the drag.
                PanManager.PanTo(viewLocation - DragMoveDelta);
                return true;
            }
            return base.OnDrag();
        }

        /// <inheritdoc/> */
        protected override bool OnFocusLost() {
            // Losing focus mid-press or mid-pan drops back to the initial state directly, so no
            // selection happens and the pan stops.
            if (IsInState(SelectOrPan) || IsInState(PanInProgress)) {
                State = StateInitial;
                return true;
            }
            return base.OnFocusLost();
        }

        /// <inheritdoc/> */
        protected override bool OnMouseWheel(MouseEventArgs mouseEvent) {

            if (EditorSettings.Default.PanningZoomTool_MouseWheelEnabled && ZoomManager != null) {

                // A zero delta matches neither branch and is passed to the base tool.
                if (mouseEvent.Delta < 0) {
                    // The zoom is centered on the wheel event's location.
                    ZoomManager.ZoomOut(mouseEvent.Location);
                    return true;
                } else if (mouseEvent.Delta > 0) {
                    ZoomManager.ZoomIn(mouseEvent.Location);
                    return true;
                }
            }

            return base.OnMouseWheel(mouseEvent);
        }

        /// <inheritdoc/> */
        protected override bool OnKeyDown(KeyEventArgs e) {
            bool result = false;

            PanManager panManager = PanManager;
            if (panManager != null) {
                // Assumed handled; the default and NumPad5 cases clear it so the key can still be
                // tried for zooming.
                result = true;
                switch (e.KeyCode) {
                    //------------------------
                    // Panning
                    //------------------------
                    case Keys.Up:
                    case Keys.NumPad8:
                        // Shift pans by a page instead of a single step.
                        if (e.Shift) {
                            panManager.Pan(PanManager.PanDirections.PageUp);
                        } else {
                            panManager.Pan(PanManager.PanDirections.Up);
                        }
                        break;
                    case Keys.Down:
                    case Keys.NumPad2:
                        if (e.Shift) {
                            panManager.Pan(PanManager.PanDirections.PageDown);
                        } else {
                            panManager.Pan(PanManager.PanDirections.Down);
                        }
                        break;
                    case Keys.Left:
                    case Keys.NumPad4:
                        if (e.Shift) {
                            panManager.Pan(PanManager.PanDirections.PageLeft);
                        } else {
                            panManager.Pan(PanManager.PanDirections.Left);
                        }
                        break;
                    case Keys.Right:
                    case Keys.NumPad6:
                        if (e.Shift) {
                            panManager.Pan(PanManager.PanDirections.PageRight);
                        } else {
                            panManager.Pan(PanManager.PanDirections.Right);
                        }
                        break;
                    // The numpad corner keys pan diagonally and ignore Shift.
                    case Keys.NumPad7:
                        panManager.Pan(PanManager.PanDirections.UpLeft);
                        break;
                    case Keys.NumPad9:
                        panManager.Pan(PanManager.PanDirections.UpRight);
                        break;
                    case Keys.NumPad1:
                        panManager.Pan(PanManager.PanDirections.DownLeft);
                        break;
                    case Keys.NumPad3:
                        panManager.Pan(PanManager.PanDirections.DownRight);
                        break;
                    case Keys.NumPad5:
                        result = false;
                        break;
                    default:
                        result = false;
                        break;
                }
            }

            // Zoom keys are only checked when panning did not consume the key, or when no pan
            // manager exists.
            if (!result && ZoomManager != null) {
                result = true;
                switch (e.KeyCode) {
                    //------------------------
                    // Zooming
                    //------------------------
                    case Keys.Add:
                    case Keys.Oemplus:
                        // Keyboard zoom centers on the current mouse location rather than the
                        // viewer center.
                        ZoomManager.ZoomIn(CurrentInput.MouseLocation);
                        break;
                    case Keys.Subtract:
                    case Keys.OemMinus:
                        ZoomManager.ZoomOut(CurrentInput.MouseLocation);
                        break;
                    default:
                        result = false;
                        break;
                }
            }

            if (result) {
                return true;
            }

            // Keys used for neither panning nor zooming go to the base tool.
            return base.OnKeyDown(e);
        }

        /// <summary>
        /// Performs a selection by selecting the target edit part (if any).
        /// </summary>
        protected virtual void PerformSelection() {
            if (selectionPerformed) {
                return;
            }
            // With the deselect setting on, Select is called even when there is no target, passing
            // null; with it off, a click on empty space leaves the selection unchanged.
            if (EditorSettings.Default.PanningZoomTool_HandleDeselect || TargetEditPart != null) {
                CurrentViewer.SelectionProvider.Select(TargetEditPart);
            }
            selectionPerformed = true;
        }
    
        protected void PerformOpen() {
            if (TargetEditPart == null) {
                return;
            }
            // A new request is built so the shared target request keeps its selection type.
            SelectionRequest request = new SelectionRequest();
            request.Location = Location;
            request.Type = "open";
            TargetEditPart.PerformRequest(request);
        }
    }
}
