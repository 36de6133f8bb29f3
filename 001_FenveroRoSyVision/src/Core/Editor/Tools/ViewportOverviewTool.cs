using System;
using System.Drawing;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Shapes;
using Fenvero.RoSyVision.Core.View.Viewport;

namespace Fenvero.RoSyVision.Core.Editor.Tools {
    /// <summary>
    /// Draws a box in a small overview figure for the area the viewport shows, and scrolls the
    /// viewport when that box is clicked or dragged.
    /// </summary>
    public class ViewportOverviewTool : AbstractTool {
        private ViewportFigure viewport;

        /// <summary>
        /// Describes the larger area that the viewport can move within.
        /// </summary>
        private IFigure parentFigure;
        /// <summary>
        /// Created on first use and added to ParentFigure; stays null while there is no parent, and
        /// is dropped when it is removed from its parent.
        /// </summary>
        private IFigure feedbackFigure;

        /// <summary>
        /// A snapshot of the Viewport.ViewLocation at the beginning of a
        /// drag move, used to compute the current view location whilein a
        /// drag.
        /// </summary>
        private PointF startViewLocation;

        public ViewportOverviewTool() {
            // overview tools are usually singletons
            UnloadWhenFinished = false;
        }

        public bool CenterToCursor {
            get { return EditorSettings.Default.ViewportOverviewTool_CenterToCursor; }
        }

        /// <summary>
        /// Gets or sets the viewport that this tool is showing an
        /// overview of.
        /// </summary>
        public ViewportFigure Viewport {
            get { return viewport; }
            set {
                if (viewport != null) {
                    // Unhooked from the old viewport so it no longer updates this tool's feedback.
                    viewport.FigureMoved -= this.OnFigureMoved;
                }

                viewport = value;

                if (viewport != null) {
                    viewport.FigureMoved += this.OnFigureMoved;
                }
            }
        }

        /// <summary>
        /// Gets or sets the figure where the overview figure will be added.
        /// For example, the Viewport.Parent or a floating UI framesource.
        /// </summary>
        public IFigure ParentFigure {
            get { return parentFigure; }
            set {
                if (parentFigure != null) {
                    parentFigure.FigureMoved -= this.OnFigureMoved;
                }

                // The box lives inside the old parent, so it is removed before the parent changes.
                EraseFeedback();    // if added to old parent, remove from parent.
                parentFigure = value;
                // A new feedback figure is created in the new parent.
                UpdateFeedback();

                if (parentFigure != null) {
                    parentFigure.FigureMoved += this.OnFigureMoved;
                }
            }
        }

        /// <summary>
        /// The figure that indicates the Viewport clip area.  This is
        /// also certainly going to be added to the parent figure clip
        /// area.
        /// </summary>
        protected IFigure FeedbackFigure {
            get {
                if (feedbackFigure == null) {
                    feedbackFigure = CreateFeedbackFigure();
                }

                return feedbackFigure;
            }
        }

        /// <summary>
        /// Gets the X scale factor between the parent figure prefered 
        /// size, and the viewport contents 'real world size'.
        /// </summary>
        private double ViewportScaleX {
            get {
                float viewPortWidth = Viewport.Contents.Bounds.Width;

                if (viewPortWidth == 0) {
                    // Empty contents give a scale of 0 instead of a division by zero.
                    return 0;
                }

                // Overview pixels per content unit; a 200-wide overview of 1000-wide contents
                // gives 0.2.
                return ParentFigure.PreferredSize.Width / viewPortWidth;
            }
        }
        /// <summary>
        /// Gets the Y scale factor between the parent figure prefered 
        /// size, and the viewport contents 'real world size'.
        /// </summary>
        private double ViewportScaleY {
            get {
                float viewPortHeight = Viewport.Contents.Bounds.Height;

                if (viewPortHeight == 0) {
                    return 0;
                }

                return ParentFigure.PreferredSize.Height / viewPortHeight;
            }
        }

        private void OnFigureMoved(IFigure source) {
            UpdateFeedback();
        }

        #region Template Methods
        protected IFigure CreateFeedbackFigure() {
            if (ParentFigure == null) {
                return null;
            }

            RectangleFigure fig = new ExactPixelRectangleFigure();

            fig.ForegroundColor = EditorSettings.Default.ViewportOverwievTool_ForegroundColor;
            fig.BackgroundColor = EditorSettings.Default.ViewportOverwievTool_BackgroundColor;
            fig.LineWidth = 1;

            ParentFigure.Add(fig);
            return fig;
        }
        protected void EraseFeedback() {
            if (feedbackFigure != null &&
                feedbackFigure.Parent != null) {
                feedbackFigure.Parent.Remove(feedbackFigure);
            }
            feedbackFigure = null;
        }
        protected void UpdateFeedback() {
            if (FeedbackFigure == null) {
                return;
            }

            // The visible area, in terms of real world size
            RectangleF viewableWorldArea = new RectangleF(Viewport.ViewLocation, Viewport.Size);
            RectangleF figRect = RectangleF.Empty;

            // World to overview coordinates: ViewLocation x 400 at scale 0.2 gives x 80.
            figRect.X = (float)(viewableWorldArea.X * ViewportScaleX);
            figRect.Y = (float)(viewableWorldArea.Y * ViewportScaleY);
            // Width comes from the scaled right edge less the scaled left, so both edges scale the
            // same way.
            figRect.Width = (float)(viewableWorldArea.Right * ViewportScaleX - figRect.X);
            figRect.Height = (float)(viewableWorldArea.Bottom * ViewportScaleY - figRect.Y);

            // All figure locations are relative to their parent
            figRect.X += ParentFigure.ClientArea.Location.X; // viewbox relative to which position in overviewbox
            figRect.Y += ParentFigure.ClientArea.Location.Y;

            // Hide the view box when the entire viewport can be seen
            if (figRect.Width >= parentFigure.PreferredSize.Width) {
                if (figRect.Height >= parentFigure.PreferredSize.Height) {
                    FeedbackFigure.IsVisible = false;
                    return;
                }
            }

            // When only one direction overflows, the box is clamped to the overview size.
            figRect.Width = Math.Min(figRect.Width, parentFigure.PreferredSize.Width);
            figRect.Height = Math.Min(figRect.Height, parentFigure.PreferredSize.Height);

            FeedbackFigure.IsVisible = true;
            FeedbackFigure.Bounds = figRect;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Shows the viewport feedback.
        /// </summary>
        public override void Activate() {

            UpdateFeedback();
        }
        /// <summary>
        /// Removes the viewport feedback.
        /// </summary>
        public override void Deactivate() {
            EraseFeedback();
        }

        protected override bool OnButtonDown(MouseButtons button) {
            // Clicks outside the overview's preferred size are ignored, so no drag starts there.
            if (!new RectangleF(ParentFigure.Location, ParentFigure.PreferredSize).
                 Contains(CurrentInput.MouseLocation)) {
                return false;
            }

            // Stored so later drags move relative to where the view was at the press.
            startViewLocation = viewport.ViewLocation;
            // Run once on press, so with CenterToCursor the view jumps to the click before any
            // movement.
            OnDrag();

            return true;
        }
        protected override bool OnDrag() {
            double x, y;

            // Empty contents give a scale of 0, and no view location can be computed from it.
            if (ViewportScaleX == 0 || ViewportScaleY == 0) {
                return false;
            }
            
            // scale the current world location
            if (CenterToCursor) {
                // Overview to world coordinates, less half the viewport, so the cursor lands at
                // the view's center. A click at 50 with scale 0.2 and a 300-wide view gives 250 -
                // 150 = 100.
                x = ((CurrentInput.MouseLocation.X - parentFigure.Location.X) / ViewportScaleX)
                    - Viewport.ClientArea.Width / 2f;

                y = ((CurrentInput.MouseLocation.Y - parentFigure.Location.Y) / ViewportScaleY)
                    - Viewport.ClientArea.Height / 2f;
            } else {
                // The mouse delta divided by the scale gives the world distance: 10 pixels at 0.2
                // move the view 200 units.
                x = startViewLocation.X + DragMoveDelta.Width / ViewportScaleX;
                y = startViewLocation.Y + DragMoveDelta.Height / ViewportScaleY;
            }

            // Rounded to whole pixels because the view location takes an integer Point.
            viewport.ViewLocation = new Point(
                (int)Math.Round(x),
                (int)Math.Round(y));

            return true;
        }
        #endregion
    }
}
