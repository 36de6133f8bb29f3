using System;
using System.Windows.Forms;

namespace Fenvero.RoSyVision.Core.Editor.Tools {
    /// <summary>
    /// Provides an ITool which delegates all events to another ITool.
    /// </summary>
    public abstract class DelegatingTool : AbstractTool {
        //==================================================================
        // Instance Variables
        //==================================================================

        private ITool tool;

        //==================================================================
        // Constructors
        //==================================================================

        /// <summary>
        /// Constructs a DelegatingTool.
        /// </summary>
        public DelegatingTool() { }

        /// <summary>
        /// Constructs a DelegatingTool with the specified ITool as its delegate.
        /// </summary>
        /// <param name="tool">the ITool will is delegated to</param>
        public DelegatingTool(ITool tool) {
            this.tool = tool;
        }

        //==================================================================
        // Properties
        //==================================================================
        /// <summary>
        /// Returns the ITool which all events are delegated to.
        /// </summary>
        /// <returns>the ITool which all events are delegated to</returns>
        public virtual ITool Delegate {
            get {
                return tool;
            }

            set {
                tool = value;
            }
        }

        /// <inheritdoc/> 
        public override EditDomain EditDomain {
            get {
                // The delegate's domain takes precedence when it is an AbstractTool; otherwise
                // this tool's own domain is returned.
                AbstractTool tool = Delegate as AbstractTool;
                if (tool != null) {
                    return tool.EditDomain;
                }
                return base.EditDomain;
            }

            set {
                // Keeps the delegate and this tool on the same domain.
                if(Delegate != null) {
                    Delegate.EditDomain = value;
                }

                base.EditDomain = value;
            }
        }

        //==================================================================
        // Methods
        //==================================================================

        #region ITool Members
        //--------------------------------
        // Activation
        //--------------------------------
        /// <summary>
        /// Called when the tool becomes active
        /// </summary>
        public override void Activate() {
            // Every event goes to the delegate first, then to this tool's own handling.
            if(Delegate != null) {
                Delegate.Activate();
            }
            base.Activate();
        }

        /// <summary>
        /// Called when the tool loses focus
        /// </summary>
        public override void Deactivate() {
            if(Delegate != null) {
                Delegate.Deactivate();
            }
            base.Deactivate();
        }

        //--------------------------------
        // FocusEvents
        //--------------------------------
        /// <summary>
        /// Called the moment the EditPartViewer gains focus
        /// </summary>
        /// <param name="e">The event arguments</param>
        /// <param name="viewer">The EditDomain's active viewer</param>
        public override void FocusGained(EventArgs e, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.FocusGained(e, viewer);
            }
            base.FocusGained(e, viewer);
        }

        /// <summary>
        /// Called the moment the EditPartViewer loses focus
        /// </summary>
        /// <param name="e">The event arguments</param>
        /// <param name="viewer">The EditDomain's active EditPartViewer</param>
        public override void FocusLost(EventArgs e, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.FocusLost(e, viewer);
            }
            base.FocusLost(e, viewer);
        }

        //--------------------------------
        // Key Events
        //--------------------------------
        /// <summary>
        /// Called when a key is pressed down
        /// </summary>
        /// <param name="keyEvent">The event arguments</param>
        /// <param name="viewer">The EditDoamin's active viewer</param>
        public override void KeyDown(KeyEventArgs keyEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.KeyDown(keyEvent, viewer);
            }
            // Unlike the other events, this tool only handles key-down itself while active; the
            // delegate still always receives it.
            if(IsActive) {
                base.KeyDown(keyEvent, viewer);
            }
        }

        /// <summary>
        /// Called when a key is released
        /// </summary>
        /// <param name="keyEvent">The event arguments</param>
        /// <param name="viewer">The EditDomain's active viewer</param>
        public override void KeyUp(KeyEventArgs keyEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.KeyUp(keyEvent, viewer);
            }
            base.KeyUp(keyEvent, viewer);
        }

        //--------------------------------
        // Mouse Events
        //--------------------------------
        /// <summary>
        /// Called when a mouse button is pressed
        /// </summary>
        /// <param name="mouseEvent">The event arguments</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void MouseDown(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.MouseDown(mouseEvent, viewer);
            }
            base.MouseDown(mouseEvent, viewer);
        }

        /// <summary>
        /// Called when a mouse button is released
        /// </summary>
        /// <param name="mouseEvent">The event arguments</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void MouseUp(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.MouseUp(mouseEvent, viewer);
            }
            base.MouseUp(mouseEvent, viewer);
        }
        /// <summary>
        /// Called when a mouse button is double clicked
        /// </summary>
        /// <param name="mouseEvent">The event arguments</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void MouseDoubleClick(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.MouseDoubleClick(mouseEvent, viewer);
            }
            base.MouseDoubleClick(mouseEvent, viewer);
        }

        /// <summary>
        /// Called when the mouse wheel is moved
        /// </summary>
        /// <param name="mouseEvent">The event arguments</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void MouseWheel(MouseEventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.MouseWheel(mouseEvent, viewer);
            }
            base.MouseWheel(mouseEvent, viewer);
        }

        /// <summary>
        /// Called when the mouse is moved
        /// </summary>
        /// <param name="mouseEvent">The event arguments</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void MouseMove(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.MouseMove(mouseEvent, viewer);
            }
            base.MouseMove(mouseEvent, viewer);
        }

        /// <summary>
        /// Called when the mouse cursor stops over a point for a period of time
        /// </summary>
        /// <param name="mouseEvent">The event arguments</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void MouseHover(EventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.MouseHover(mouseEvent, viewer);
            }
            base.MouseHover(mouseEvent, viewer);
        }

        /// <summary>
        /// Called when the mouse is dragged
        /// </summary>
        /// <param name="mouseEvent">The event arguments</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void MouseDrag(MouseEventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.MouseDrag(mouseEvent, viewer);
            }
            base.MouseDrag(mouseEvent, viewer);
        }

        /// <summary>
        /// Called when the mouse enters an EditPartViewer
        /// </summary>
        /// <param name="mouseEvent">The event arguments</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void ViewerEntered(EventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.ViewerEntered(mouseEvent, viewer);
            }
            base.ViewerEntered(mouseEvent, viewer);
        }

        /// <summary>
        /// Called when the mouse exits an EditPartViewer
        /// </summary>
        /// <param name="mouseEvent">The mouse event</param>
        /// <param name="viewer">The EditPartViewer</param>
        public override void ViewerExited(EventArgs mouseEvent, IEditPartViewer viewer) {
            if(Delegate != null) {
                Delegate.ViewerExited(mouseEvent, viewer);
            }
            base.ViewerExited(mouseEvent, viewer);
        }
        #endregion
    }
}
