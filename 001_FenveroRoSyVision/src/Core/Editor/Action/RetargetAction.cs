using System;
using System.Reflection;

using Fenvero.RoSyVision.Core.Runtime;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.Editor.Action {
    /// <summary>
    /// Stands in for the handler registered under Id in the current editor, and copies its enabled
    /// state.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class RetargetAction : AbstractAction {
        private IEditor editor;

        private IAction handler;

        /// <summary>
        /// Creates a new retarget action.
        /// </summary>
        /// <param name="actionId">id for the retargetable action.</param>
        public RetargetAction(string actionId) {
            Id = actionId;
            // Disabled until an editor provides a handler.
            Enabled = false;
        }

        protected virtual IEditor Editor {
            get { return editor; }
            set { editor = value; }
        }

        #region Overridden Properties
        /// <summary>
        /// The handler to run when the action is run, based on the Editor,
        /// provided by the ActionRegistry using the Action.Id as the
        /// Key.
        /// </summary>
        public virtual IAction ActionHandler {
            get { return handler; }
            set {
                if (handler == value) {
                    return;
                }

                if (handler != null) {
                    // Unhooked so an old handler's changes no longer reach this action.
                    handler.EnabledChanged -= handler_EnabledChanged;
                }
                
                handler = value;

                if (handler == null) {
                    Enabled = false;
                    return;
                }

                // Copied before subscribing, so the state matches even if the handler never
                // changes.
                Enabled = handler.Enabled;

                handler.EnabledChanged += handler_EnabledChanged;
            }
        }
        #endregion

        #region Template Methods
        public void EditorCreated(IEditor editor) {
            this.Editor = editor;

            ActionRegistry reg = editor.GetService(typeof( ActionRegistry )) 
                as ActionRegistry;

            if (reg != null) {
                // A missing registry leaves the previous handler in place.
                ActionHandler = reg.GetAction( Id );
            }
        }
        public void EditorClosed(IEditor editor) {
            // Closing an editor other than the bound one leaves the handler as it is.
            if (this.Editor == editor) {
                ActionHandler = null;
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Runs the action handler.
        /// </summary>
        public override void Run() {
            if (ActionHandler != null) {
                ActionHandler.Run();
            }
        }
        #endregion

        protected virtual void handler_EnabledChanged(PropertyChangeEventArgs<bool> eventArgs) {
            Enabled = eventArgs.NewValue;
        }
    }
    public class ZoomInAction : ZoomAction {
        /// <summary>
        /// Constructs a new zoom in action for the ZoomManager.
        /// </summary>
        /// <param name="zoomManager">the zoom manager to zoom in on</param>
        public ZoomInAction(Zoom.ZoomManager zoomManager)
            : base(zoomManager) {
            Id = ActionConstants.ZoomIn;
        }

        /// <summary>
        /// Zooms in on the zoom manager's viewer(s).
        /// </summary>
        public override void Run() {
            ZoomManager.ZoomIn();
        }

        /// <summary>
        /// Enabled follows whether the manager can zoom in further after each zoom change.
        /// </summary>
        protected override void ZoomChanged(double obj) {
            Enabled = ZoomManager.CanZoomIn;
        }
    }

    public class ZoomOutAction : ZoomAction {
        public ZoomOutAction(Zoom.ZoomManager zoomManager)
            : base(zoomManager) {
            Id = ActionConstants.ZoomOut;
        }

        /// <summary>
        /// Zooms out on the zoom manager's viewer(s).
        /// </summary>
        public override void Run() {
            ZoomManager.ZoomOut();
        }

        protected override void ZoomChanged(double zoom) {
            Enabled = ZoomManager.CanZoomOut;
        }
    }
}
