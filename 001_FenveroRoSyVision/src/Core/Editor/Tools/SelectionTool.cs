using System;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.Requests;

namespace Fenvero.RoSyVision.Core.Editor.Tools
{
    /// <summary>
    /// SelectionTool, is default MS untyped tool for targetting (and giving selection priority) to
    /// untyped tools. It's operative at all times and can incrementally and seamlessly hand-off
    /// events to other tools as needed.
    /// </summary>
    public class SelectionTool : TargetingTool
    {
        /// <summary>
        /// Default constructor for underlying properties.
        /// </summary>
        public SelectionTool()
        {
        }

        private IDragTracker dragTracker;

        /// <summary>
        /// Drag tracker for underlying dragging that may occur after a mouse down was due to be
        /// executed.
        /// </summary>
        public IDragTracker DragTracker
        {
            get { return this.dragTracker; }
            set
            {
                if (this.dragTracker == value)
                {
                    return;
                }

                if (this.dragTracker != null)
                {
                    // Each tracker is deactivated before it is replaced, so two trackers never
                    // stay active at once.
                    this.dragTracker.Deactivate();
                }

                this.dragTracker = value;
                if (this.dragTracker != null)
                {
                    // The domain, activation and viewer are set in this order, since activation
                    // clears and sets up state that the viewer depends on.
                    this.dragTracker.EditDomain = this.EditDomain;
                    this.dragTracker.Activate();
                    this.dragTracker.Viewer = this.CurrentViewer;
                }

                // Has an effect only when the new tracker is null, because RefreshCursor is
                // skipped while a tracker is set.
                this.RefreshCursor();
            }
        }

        #region TargetingTool Members

        /// <summary>
        /// Creates a SelectionRequest for targeting.
        /// </summary>
        /// <returns>the created SelectionRequest</returns>
        protected override IRequest CreateTargetRequest()
        {
            return new SelectionRequest() { Type = CommandName };
        }

        /// <summary>
        /// Updates this (SelectionTool) class' request for targetting.
        /// </summary>
        protected override void UpdateTargetRequest()
        {
            TargetRequest.Type = CommandName;

            SelectionRequest request = TargetRequest as SelectionRequest;

            if (request != null)
            {
                request.Location = this.Location;
            }
        }

        /// <summary>
        /// Gets the short name for the current command.
        /// </summary>
        protected override string CommandName
        {
            get
            {
                return "selection";
            }
        }

        #endregion

        #region AbstractTool Members

        /// <summary>
        /// Deactivates the current drag tracker and tool.
        /// </summary>
        public override void Deactivate()
        {
            // The tracker is dropped first, so it is deactivated while this tool still has its
            // viewer.
            this.DragTracker = null;
            base.Deactivate();
        }

        /// <summary>
        /// Overrides the base transition control with a new transition mechanism.
        /// </summary>
        /// <param name="button">mouse button down</param>
        /// <returns>true as this is a handled transition</returns>
        protected override bool OnButtonDown(MouseButtons button)
        {
            // A press while not idle, such as a second button during a drag, is taken as handled
            // without looking for a new target.
            if (!this.StateTransition(StateInitial, StateDrag))
            {
                return true;
            }

            if (this.DragTracker != null)
            {
                // A tracker may still be set from an earlier press; it is deactivated explicitly,
                // and the setter below replaces it.
                this.DragTracker.Deactivate();
            }

            this.UpdateTargetRequest();
            this.UpdateTargetUnderMouse();

            IEditPart editpart = TargetEditPart;
            if (editpart == null)
            {
                // A press on empty space leaves the state at StateDrag; the release returns it to
                // StateInitial.
                return false;
            }

            // The tracker is created from the request that was just aimed at the part, and the
            // target is then locked so that moves during the drag do not change it.
            this.DragTracker = editpart.GetDragTracker(this.TargetRequest);
            this.LockTargetEditPart(editpart);

            return true;
        }

        /// <summary>
        /// Overrides OnButtonUp method to transition the state on mouse up.
        /// </summary>
        /// <param name="button">mouse button up</param>
        /// <returns>true as this is a handled transition</returns>
        protected override bool OnButtonUp(MouseButtons button)
        {
            // Runs after the tracker got the same release, because the overridden MouseUp passes
            // the event on before calling the base.
            this.DragTracker = null;
            this.State = StateInitial;
            this.UnlockTargetEditPart();

            return true;
        }

        /// <summary>
        /// This indicates that a target has been identified and hence the drag tracker need not
        /// care about the actual target.
        /// </summary>
        /// <returns>whether or not the drag tracker responded</returns>
        protected override bool OnCommandStackChanged()
        {
            // While a tracker owns the interaction, command stack changes do not invalidate this
            // tool.
            return (this.DragTracker == null) && base.OnCommandStackChanged();
        }

        /// <summary>
        /// Prepares the feedback to in the pending reflect the current position of the mouse.
        /// </summary>
        /// <returns>true as this is a handled transition</returns>
        protected override bool OnMove()
        {
            // Targeting and feedback are updated only while idle; during a press the target stays
            // locked.
            if (this.IsInState(StateInitial))
            {
                this.UpdateTargetRequest();
                this.UpdateTargetUnderMouse();
                this.ShowTargetFeedback();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Overrides the OnFocusLost method to signal the loss of focus.
        /// </summary>
        /// <returns>true as this is a handled transition</returns>
        protected override bool OnFocusLost()
        {
            // Losing focus during a press drops the tracker but leaves the state at StateDrag
            // until the next release.
            if (this.IsInState(StateDrag))
            {
                if (this.DragTracker != null)
                {
                    this.DragTracker = null;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Overrides the OnViewerExited method to signal the existence of an exit.
        /// </summary>
        /// <returns>true as this is a handled transition</returns>
        protected override bool OnViewerExited()
        {
            if (this.IsInState(StateDrag))
            {
                if (this.DragTracker != null)
                {
                    this.DragTracker = null;
                }

                this.State = StateInitial;
            }

            return base.OnViewerExited();
        }

        #endregion

        #region TargetingTool Members

        /// <summary>
        /// Gets the targetting method for this selection tool, which is determined by whether or
        /// not an IEditPart is selectable.
        /// </summary>
        protected override System.Predicate<IEditPart> TargetingConditional
        {
            get
            {
                return new System.Predicate<IEditPart>(this.IsSelectable);
            }
        }

        /// <summary>
        /// A simple test for whether or not a selection can occur.
        /// </summary>
        /// <param name="editpart"></param>
        /// <returns></returns>
        protected virtual bool IsSelectable(IEditPart editpart)
        {
            return editpart.IsSelectable;
        }

        #endregion

        #region ITool Members

        /// <summary>
        /// Overrides ITool's key press event.
        /// </summary>
        /// <param name="keyEvent">event information about the generated key down event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void KeyDown(KeyEventArgs keyEvent, IEditPartViewer viewer)
        {
            // Each event goes to the tracker first and then to this tool, so the tracker acts on
            // the input before this tool changes state or replaces it.
            if (this.DragTracker != null)
            {
                this.DragTracker.KeyDown(keyEvent, viewer);
            }

            base.KeyDown(keyEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's key released event.
        /// </summary>
        /// <param name="keyEvent">event information about the generated key up event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void KeyUp(KeyEventArgs keyEvent, IEditPartViewer viewer)
        {
            if (this.DragTracker != null)
            {
                this.DragTracker.KeyUp(keyEvent, viewer);
            }

            base.KeyUp(keyEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's mouse down event (where the mouse goes down, anywhere).
        /// </summary>
        /// <param name="mouseEvent">event information about the mouse down event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void MouseDown(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (this.DragTracker != null)
            {
                this.DragTracker.MouseDown(mouseEvent, viewer);
            }

            base.MouseDown(mouseEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's mouse up event (where the mouse goes up, anywhere).
        /// </summary>
        /// <param name="mouseEvent">event information about the mouse up event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void MouseUp(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (this.DragTracker != null)
            {
                this.DragTracker.MouseUp(mouseEvent, viewer);
            }

            base.MouseUp(mouseEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's mouse wheel rotation event.
        /// </summary>
        /// <param name="mouseEvent">event information about the mouse wheel event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void MouseWheel(MouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (this.DragTracker != null)
            {
                this.DragTracker.MouseWheel(mouseEvent, viewer);
            }

            base.MouseWheel(mouseEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's mouse (or neatly put: click) double click.
        /// </summary>
        /// <param name="mouseEvent">event information about the mouse double click event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void MouseDoubleClick(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (this.DragTracker != null)
            {
                this.DragTracker.MouseDoubleClick(mouseEvent, viewer);
            }

            base.MouseDoubleClick(mouseEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's mouse move event (where the mouse goes, anywhere).
        /// </summary>
        /// <param name="mouseEvent">event information about the mouse move event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void MouseMove(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (this.DragTracker != null)
            {
                this.DragTracker.MouseMove(mouseEvent, viewer);
            }

            base.MouseMove(mouseEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's mouse down-move-up event.
        /// </summary>
        /// <param name="mouseEvent">event information about the mouse drag event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void MouseDrag(MouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (this.DragTracker != null)
            {
                this.DragTracker.MouseDrag(mouseEvent, viewer);
            }

            base.MouseDrag(mouseEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's mouse hover event.
        /// </summary>
        /// <param name="mouseEvent">event information about the mouse hover event</param>
        /// <param name="viewer">the viewer receiving the event</param>
        public override void MouseHover(EventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (this.DragTracker != null)
            {
                this.DragTracker.MouseHover(mouseEvent, viewer);
            }

            base.MouseHover(mouseEvent, viewer);
        }

        /// <summary>
        /// Overrides ITool's cursor calculation.
        /// </summary>
        protected override void RefreshCursor()
        {
            // While a tracker is active, it owns the cursor and this tool leaves it alone.
            if (this.DragTracker == null)
            {
                base.RefreshCursor();
            }
        }

        #endregion
    }
}
