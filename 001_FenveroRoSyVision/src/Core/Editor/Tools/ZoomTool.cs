/*
 * Lets the user drag a rectangle in a viewer and zooms that viewer's ZoomManager to it. A left
 * press moves from StateInitial to StateDragInProgress and shows a rectangle figure, dragging
 * resizes it, and release stores it in completedZoom. With AcknowledgeSelection off the zoom runs
 * at once; with it on, the tool waits in StateSelectionFinished until a later left release
 * confirms. A viewer without a ZoomManager under ZoomManager.Key gets the No cursor and no zoom.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Shapes;

namespace Fenvero.RoSyVision.Core.Editor.Tools {

    [Obfuscation(Feature = "renaming", ApplyToMembers = false)]
    public class ZoomTool : AbstractTool {
        /// <summary>
        /// Waiting state between the end of a drag and the confirming release, entered only when
        /// AcknowledgeSelection is on.
        /// </summary>
        protected static readonly State StateSelectionFinished = new State();

        private bool acknowledgeSelection;
        private IFigure feedbackFigure;

        /// <summary>
        /// Captured on the first release; PerformZoom uses this copy because the mouse moves on
        /// before the selection is confirmed.
        /// </summary>
        private Rectangle completedZoom;

        public ZoomTool() {
            UnloadWhenFinished = true;
            AcknowledgeSelection = EditorSettings.Default.ZoomTool_AcknowledgeSelection;
        }

        public bool AcknowledgeSelection {
            get { return acknowledgeSelection; }
            set {
                acknowledgeSelection = value;
            }
        }

        protected IFigure FeedbackFigure {
            get {
                if (feedbackFigure == null) {
                    feedbackFigure = CreateFeedbackFigure();
                }

                return feedbackFigure;
            }
        }
        private Rectangle ZoomRectangle {
            get {
                Point start = StartLocation;
                Point end = Location;

                // Takes the smaller corner so any drag direction works; the +1 counts both end
                // pixels, e.g. start (10,20) and end (4,25) give x 4, y 20, width 7, height 6.
                int x = Math.Min(start.X, end.X);
                int y = Math.Min(start.Y, end.Y);

                int width = Math.Abs(end.X - start.X) + 1;
                int height = Math.Abs(end.Y - start.Y) + 1;

                return new Rectangle(x, y, width, height);
            }
        }
        protected ZoomManager ZoomManager {
            get {
                if (CurrentViewer == null) {
                    return null;
                }

                return CurrentViewer.GetProperty(ZoomManager.Key) as ZoomManager;
            }
        }

        public override IEditPartViewer Viewer {
            set {
                if (value == CurrentViewer) {
                    return;
                }

                base.Viewer = value;

                if (ZoomManager == null) {
                    DefaultCursor = Cursors.No;
                    return;
                }

                DefaultCursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The stored value is ignored here; the cursor depends only on whether a ZoomManager
        /// exists and on the current state.
        /// </summary>
        protected override Cursor DefaultCursor {
            get {
                if (ZoomManager == null) {
                    return Cursors.No;
                }

                if (IsInState(StateSelectionFinished)) {
                    return EditorSettings.Default.ZoomTool_SelectionFinishedCursor;
                }

                return EditorSettings.Default.ZoomTool_DefaultCursor;
            }
            set { base.DefaultCursor = value; }
        }

        #region Template Methods
        protected IFigure CreateFeedbackFigure() {
            return new RectangleFigure {
                ForegroundColor = EditorSettings.Default.ZoomTool_ForegroundColor,
                BackgroundColor = EditorSettings.Default.ZoomTool_BackgroundColor
            };
        }
        protected void ShowFeedback() {
            UpdateFeedback();
            AddFeedback(FeedbackFigure);
        }
        /// <summary>
        /// Only detaches the figure; the cached instance is kept and added again by the next
        /// ShowFeedback.
        /// </summary>
        protected void EraseFeedback() {
            if (feedbackFigure != null &&
                feedbackFigure.Parent != null) {
                feedbackFigure.Parent.Remove(feedbackFigure);
            }
        }
        protected void UpdateFeedback() {
            // Change to Figure relative coordinates
            RectangleF figRect = FeedbackFigure.TranslateToRelative(ZoomRectangle);

            // Bounds are parent relative. For the base viewer, they are the
            // same as the absolute locations.
            FeedbackFigure.Bounds = figRect;
        }
        protected void PerformZoom() {
            if (ZoomManager == null) {
                return;
            }

            ZoomManager.ZoomTo(completedZoom);
        }
        #endregion

        #region Overridden Methods
        protected override bool IsViewerImportant(IEditPartViewer viewer) {
            return viewer.GetProperty(ZoomManager.Key) is ZoomManager;
        }

        public override void Deactivate() {
            // Feedback is shown only in these two states, so only then is there a figure to
            // remove.
            if (IsInState(StateDragInProgress) || IsInState(StateSelectionFinished)) {
                EraseFeedback();
            }

            base.Deactivate();

            State = StateTerminal;
        }
        protected override bool OnButtonDown(MouseButtons button) {
            if (ZoomManager == null) {
                // Consumes the press without changing state, so clicks in a viewer without zoom
                // support do nothing.
                return true;
            }

            if (button != MouseButtons.Left) {
                State = StateInvalid;
                OnInvalidInput();
            }

            if (StateTransition(StateInitial, StateDragInProgress)) {
                ShowFeedback();
            }
            return true;
        }
        protected override bool OnButtonUp(MouseButtons button) {
            // First release after a drag: with AcknowledgeSelection the cursor switches to the
            // finished-selection cursor and the tool waits instead of zooming.
            if (StateTransition(StateDragInProgress, StateSelectionFinished)) {
                completedZoom = ZoomRectangle;

                if (AcknowledgeSelection) {
                    RefreshCursor();
                } else {
                    PerformZoom();
                    OnFinished();
                }
            } else {
                // Any other release ends the tool; only a left release on a waiting selection
                // performs the zoom.
                if (button == MouseButtons.Left && IsInState(StateSelectionFinished)) {
                    PerformZoom();
                }

                OnFinished();
            }

            return true;
        }

        protected override bool OnDragInProgress() {
            // Dragging again while a selection waits returns to StateDragInProgress and restores
            // the drag cursor, so the rectangle can be redrawn.
            if (StateTransition(StateSelectionFinished, StateDragInProgress)) {
                RefreshCursor();
            }

            if (IsInState(StateDrag) || IsInState(StateDragInProgress)) {
                UpdateFeedback();
            }

            return true;
        }

        protected override bool OnInvalidInput() {
            EraseFeedback();
            return true;
        }
        #endregion
    }
}
