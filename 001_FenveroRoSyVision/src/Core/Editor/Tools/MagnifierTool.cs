using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Border;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.Editor.Tools {
    /// <summary>
    /// Implements a tool which when selected displays
    /// the magnifier
    /// </summary>
    [global::System.Reflection.Obfuscation(ApplyToMembers = false, Feature = "renaming")]
    public class MagnifierTool : DelegateToDefaultTool {

        private IFigure magnifierFigure;

        public MagnifierTool () {
            DefaultCursor = EditorSettings.Default.MagnifierTool_Cursor;
            FinishWhenExited =  EditorSettings.Default.MagnifierTool_FinishWhenExited;
        }

        /// <summary>
        /// The magnifier figure used when the tool is active
        /// </summary>
        public IFigure MagnifierFigure {
            get {
                // Created lazily on first use, so FindSourceLayer runs against the viewer current
                // at that time.
                if (this.magnifierFigure == null) {
                    this.magnifierFigure = CreateMagnifierFigure();
                }
                return this.magnifierFigure;
            }

            set {
                this.magnifierFigure = value;
            }
        }

        /// <inheritdoc/>
        protected override IEditPartViewer CurrentViewer {
            get {
                return base.CurrentViewer;
            }

            set {
                // Same viewer: skip re-resolving the source layer.
                if (ReferenceEquals(base.CurrentViewer, value)) {
                    return;
                }
                base.CurrentViewer = value;
                // Reads the field, not the property, so a viewer change does not create the
                // figure. Only an existing MagnifierFigure is retargeted.
                MagnifierFigure magnifier = this.magnifierFigure as MagnifierFigure;
                if (magnifier != null) {
                    magnifier.SourceFigure = FindSourceLayer();
                }
            }
        }

        //==================================================================
        // Methods
        //==================================================================

        /// <summary>
        /// Creates the magnifier figure
        /// </summary>
        /// <returns></returns>
        protected virtual IFigure CreateMagnifierFigure() {
            MagnifierFigure magnifier = new MagnifierFigure(FindSourceLayer());
            magnifier.BackgroundColor = Color.White;
            magnifier.Size = EditorSettings.Default.MagnifierTool_MagnifierSize;
            magnifier.Zoom = EditorSettings.Default.MagnifierTool_MagnifierZoom;
            magnifier.ZoomRelative = EditorSettings.Default.MagnifierTool_MagnifierZoomRelative;

            double borderWidth = EditorSettings.Default.MagnifierBorderWidth;
            // A width of zero or less means no border at all.
            if (borderWidth > 0) {
                magnifier.Border = new LineBorder(EditorSettings.Default.MagnifierBorderColor, borderWidth);
            }
            return magnifier;
        }

        /// <summary>
        /// Finds the layer which should be the source of the
        /// magnifier's image. By default this is the scalable
        /// layers. override to change the source
        /// </summary>
        /// <returns></returns>
        protected virtual IFigure FindSourceLayer() {
            return FindLayer("Scalable Layers");
        }

        /// <summary>
        /// Called when the tool becomes active
        /// </summary>
        public override void Activate() {
            ShowMagnifierFeedback();
            base.Activate();
        }

        /// <summary>
        /// Called when the tool loses focus
        /// </summary>
        public override void Deactivate() {
            EraseMagnifierFeedback();
            base.Deactivate();

        }

        /// <summary>
        /// Shows the magnifier feedback
        /// </summary>
        private void ShowMagnifierFeedback() {
            AddFeedback(MagnifierFigure);
        }
        /// <summary>
        /// Erases the magnifier feedback
        /// </summary>
        private void EraseMagnifierFeedback() {
            // Only removed while attached to a parent, so repeated deactivation or exit is
            // harmless.
            if (magnifierFigure != null && magnifierFigure.Parent != null) {
                RemoveFeedback(magnifierFigure);
            }
        }
        /// <summary>
        /// Updates the magnifier's feedback
        /// </summary>
        private void UpdateMagnifierFeedback() {

            //-----------------------
            // Calculate Position
            //-----------------------
            Point mouseLoc = CurrentInput.MouseLocation;

            // move the location of the magnifier to keep the mouse
            // at the magnifier's center
            mouseLoc.X -= (int)System.Math.Round(MagnifierFigure.Size.Width / 2.0f);
            mouseLoc.Y -= (int)System.Math.Round(MagnifierFigure.Size.Height / 2.0f);

            // translate to real coordinates
            MagnifierFigure.Location = MagnifierFigure.TranslateToRelative(
                new RectangleF(mouseLoc, SizeF.Empty)).Location;
        }

        /// <inheritdoc/>
       protected override bool OnViewerEntered() {
            // Positioned before being shown, so it never appears at a stale location.
            UpdateMagnifierFeedback();
            ShowMagnifierFeedback();
            if (EditorSettings.Default.MagnifierTool_HideCursor) {
                // Cursor.Hide and Cursor.Show are counted calls. The Show on exit balances this
                // Hide.
                Cursor.Hide();
            }
            return base.OnViewerEntered();
        }

        /// <summary>
        /// Called when the mouse exits the viewer
        /// </summary>
        protected override bool OnViewerExited() {
            // Clean-up only runs when the base did not handle the exit. This method always reports
            // the exit as handled.
            if (!base.OnViewerExited()) {
                EraseMagnifierFeedback();
                if (EditorSettings.Default.MagnifierTool_HideCursor) {
                    Cursor.Show();
                }
            }
            return true;
        }

        /// <inheritdoc/>
        protected override bool OnMove() {
            UpdateMagnifierFeedback();
            return base.OnMove();
        }

        /// <inheritdoc/>
        protected override bool OnKeyDown(KeyEventArgs e) {
           
            // Base handling runs first (it may pan or zoom), and then the magnifier is
            // repositioned.
            bool result = base.OnKeyDown(e);
            
            UpdateMagnifierFeedback();

            return result;
        }

        /// <inheritdoc/>
        protected override bool OnMouseWheel(MouseEventArgs mouseEvent) {
            // Repositioned before the wheel is handled, using the current mouse location.
            UpdateMagnifierFeedback();
            return base.OnMouseWheel(mouseEvent);
        }

        /// <inheritdoc/>
        protected override bool OnButtonDown(MouseButtons button) {
            bool result = base.OnButtonDown(button);
            // The cursor may depend on button state, so it is refreshed after each press and
            // release.
            RefreshCursor();
            return result;
        }

        /// <inheritdoc/>
        protected override bool OnButtonUp(MouseButtons button) {
            bool result = base.OnButtonUp(button);
            RefreshCursor();
            return result;
        }
    }
}
