using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Layouts;

namespace Fenvero.RoSyVision.Core.Controller.EditParts {
    /// <summary>
    /// A root edit part that holds the viewer's contents part as its only child. It registers
    /// itself in the viewer when activated and unregisters when deactivated.
    /// </summary>
    public class SimpleRootEditPart : AbstractGraphicalEditPart, IRootEditPart {

        private IEditPart contents;
        private IEditPartViewer viewer;

        /// <inheritdoc />
        public virtual IEditPart Contents {
            get { return contents; }
            set {
                if (contents == value) {
                    return;
                }
                if (contents != null) {
                    RemoveChild(contents);
                }
                contents = value;
                if (contents != null) {
                    AddChild(contents, 0);
                }
            }
        }

        /// <inheritdoc />
        public new virtual IEditPartViewer Viewer {
            get { return viewer; }
            set { viewer = value; }
        }

        /// <inheritdoc />
        public override IRootEditPart Root {
            get { return this; }
        }

        /// <inheritdoc />
        public override void Activate() {
            Register();
            base.Activate();
        }

        /// <inheritdoc />
        public override void Deactivate() {
            base.Deactivate();
            Unregister();
        }

        /// <inheritdoc />
        protected override IFigure CreateFigure() {
            Figure figure = new Figure();
            figure.LayoutManager = new StackLayout();
            return figure;
        }

        /// <inheritdoc />
        protected override void CreateEditPolicies() {
        }
    }
}
