/*
 * Shows a scaled-down view of another editor's drawing inside a user control and lets the user
 * move that editor's viewport from it. Assigning a non-null Editor builds a separate edit domain
 * and graphical viewer that draw into this control. Its root figure is a Thumbnail of the main
 * viewer's "Printable Layers" layer. A ViewportOverviewTool, as the default tool, acts on the main
 * root figure and draws its feedback on a layer stacked on the thumbnail. Once the thumbnail
 * exists, it sets the control's preferred size.
 */
using System.Windows.Forms;
using System.Drawing;

using Fenvero.RoSyVision.Core.View.Parts;
using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Layers;
using Fenvero.RoSyVision.Core.View.Viewport;
using Fenvero.RoSyVision.Core.Editor.Tools;
using Fenvero.RoSyVision.Core.Controller.EditParts;

using RSC = Fenvero.RoSyVision.Core;

namespace Fenvero.RoSyVision.WinForms.Editor {
    [System.Reflection.Obfuscation(ApplyToMembers = false, Feature = "renaming")]
    public class OverviewControl : UserControl {
        private IEditor editor;

        /**
         * This viewer connects with the overview scene
         */
        [System.Reflection.Obfuscation(Feature = "renaming")]
        public IEditor Editor {
            set {
                editor = value;
                if (editor != null) {
                    // Runs on every non-null assignment, so each new editor gets a fresh domain
                    // and viewer; assigning null leaves the existing overview as it was.
                    InitializeOverview();
                }
            }
            get {
                return editor;
            }
        }

        /// <summary>
        /// Null until Editor is set; InitializeOverview reads the main root edit part through this,
        /// so it only works after the editor field is stored.
        /// </summary>
        public IEditPartViewer Viewer {
            get {
                if (editor == null) {
                    return null;
                }
                return editor.EditPartViewer;
            }
        }

        public OverviewControl() {
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            BackColor = Color.White;
        }

        public override Size GetPreferredSize(Size proposedSize) {
            if (thumbnail == null) {
                return base.GetPreferredSize(proposedSize);
            } else {
                // Size.Ceiling rounds the float size up, so a thumbnail preferring 120.2 x 80.7
                // asks for 121 x 81 pixels.
                return Size.Ceiling(thumbnail.PreferredSize);
            }
        }

        protected void InitializeOverview() {

            // The overview gets its own domain and default tool, separate from the one the main
            // editor's viewer is registered with.
            EditDomain domain = new EditDomain();
            ViewportOverviewTool tool = new ViewportOverviewTool();
            domain.DefaultTool = tool;

            GraphicalViewer viewer = new GraphicalViewer();
            domain.AddViewer(viewer);

            viewer.Control = this;

            var overviewRoot = new SimpleRootEditPart();

            // The as-casts yield null for other root types; then no thumbnail is built, the
            // overview root keeps no figure and GetPreferredSize falls back to the base size.
            var rootEditPart = Viewer.RootEditPart as AbstractGraphicalEditPart;
            if (rootEditPart != null) {
                thumbnail = new Thumbnail(rootEditPart.GetLayer("Printable Layers"));
                overviewRoot.Figure = thumbnail;
                tool.Viewport = rootEditPart.Figure as ViewportFigure;

                // Added as a child of the thumbnail so the tool's feedback is drawn over the
                // scaled drawing.
                Layer feedbackLayer = new Feedbacklayer();
                thumbnail.Add(feedbackLayer);
                tool.ParentFigure = feedbackLayer;
            }

            // Assigned last, after the thumbnail has become the root's figure.
            viewer.RootEditPart = overviewRoot;
        }

        /*
         * A layer that has the same preferred size as its world, for coordinate conversion
         */
        private class Feedbacklayer : Layer {
            /// <summary>
            /// Answers with the parent's preferred size, so the feedback layer always covers the
            /// same area as the thumbnail it sits in.
            /// </summary>
            public override SizeF GetPreferredSize(float wHint, float hHint) {
                return Parent.GetPreferredSize(wHint, hHint);
            }
        }

        /*
         * Our thumbnail to render the drawing in the control
         */
        private Thumbnail thumbnail;

        /// <summary>
        /// Only the designer container is disposed here; the overview viewer and domain are not
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            SuspendLayout();
            // 
            // OverviewControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            DoubleBuffered = true;
            Name = "OverviewControl";
            ResumeLayout(false);
        }
        #endregion
    }
}
