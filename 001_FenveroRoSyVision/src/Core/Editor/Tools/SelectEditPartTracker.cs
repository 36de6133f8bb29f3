using System;

using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.Requests;

namespace Fenvero.RoSyVision.Core.Editor.Tools
{
    /// <summary>
    /// SelectEditPartTracker - default selection tool for MS primitives & IEditParts that don't do
    /// their own handling.
    /// </summary>
    public class SelectEditPartTracker : TargetingTool, IDragTracker
    {
        private IEditPart editPart;

        private bool directEditEnabled;

        private bool selectionPerformed;

        /// <summary>
        /// Constructor sets the owning IEditPart for this tool handling.
        /// </summary>
        /// <param name="owner">The target (supporting) editpart for this tool.</param>
        public SelectEditPartTracker(IEditPart owner)
        {
            this.SourceEditPart = owner;
        }

        /// <summary>
        /// Gets or sets the target editpart for handling selection events.
        /// </summary>
        protected virtual IEditPart SourceEditPart
        {
            get
            {
                return this.editPart;
            }
            set
            {
                this.editPart = value;
            }
        }

        /// <summary>
        /// Specifies whether or not selection has occured.
        /// </summary>
        protected virtual bool HasSelectionOccurred
        {
            get
            {
                return this.selectionPerformed;
            }
            set
            {
                this.selectionPerformed = value;
            }
        }

        /// <summary>
        /// We use the default cursor until we hit the mouse down on an editpart and then we use the
        /// target cursor.
        /// </summary>
        /// <returns></returns>
        protected override System.Windows.Forms.Cursor CalculateCursor()
        {
            if (this.IsInState(StateInitial)
                || this.IsInState(StateDrag)
                || this.IsInState(StateAccessibleDrag))
            {
                return this.DefaultCursor;
            }

            return base.CalculateCursor();
        }

        /// <summary>
        /// Returns the shortname of the command this represents.
        /// </summary>
        protected override string CommandName
        {
            get
            {
                return "Select Tracker";
            }
        }

        /// <summary>
        /// Resets state for the current iteration of the tool.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            this.selectionPerformed = false;
            this.directEditEnabled = false;
        }

        /// <summary>
        /// Overrides the Tool's default transition.
        /// </summary>
        /// <param name="button">mouse button clicked</param>
        /// <returns>true if handled, false if not</returns>
        protected override bool OnButtonDown(System.Windows.Forms.MouseButtons button)
        {
            // Only left and right presses may select; only a left press moves the tracker into the
            // drag state below, any other ends it.
            if (button == System.Windows.Forms.MouseButtons.Left
                || button == System.Windows.Forms.MouseButtons.Right)
            {
                // We can only intiate an immediate selection if none is already selected so as soon
                // as we exceed the threshold we can act like a normal drag tracker and reveal an
                // edit field.
                if (this.IsInState(AbstractTool.StateInitial))
                {
                    this.PerformConditionalSelection();
                }
            }

            // The transition runs after the selection attempt, so the attempt only happens on the
            // first press while the state is still initial.
            if (button == System.Windows.Forms.MouseButtons.Left)
            {
                this.StateTransition(StateInitial, StateDrag);
            }
            else
            {
                this.State = StateTerminal;
            }
            return true;
        }

        /// <summary>
        /// Overrides the Tool's default transition.
        /// </summary>
        /// <param name="button">mouse button clicked</param>
        /// <returns>true if handled, false if not</returns>
        protected override bool OnButtonUp(System.Windows.Forms.MouseButtons button)
        {
            if (this.IsInState(StateDrag))
            {
                // Guarded by HasSelectionOccurred, so a selection already made on the press is not
                // repeated here.
                this.PerformSelection();

                // Set only when the part was already selected at press time, so a click on a
                // selected part requests a direct edit, while a first click only selects.
                if (this.directEditEnabled)
                {
                    this.PerformDirectEdit();
                }

                // ensures that the selected item is visible within the viewport
                if (this.SourceEditPart.SelectionState != EditPartSelectionState.None)
                {
                    // CurrentViewer is assumed to be set here, because the press on this viewer
                    // stored it.
                    this.CurrentViewer.Reveal(this.SourceEditPart);
                }

                // Terminal after the release, so later presses on this tracker do nothing until it
                // is activated again.
                this.State = StateTerminal;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Overrides the Tool's default transition.
        /// </summary>
        /// <param name="button">mouse button clicked</param>
        /// <returns>true if handled, false if not</returns>
        protected override bool OnDoubleClick(System.Windows.Forms.MouseButtons button)
        {
            // override DirectEdit performance conditionality
            this.directEditEnabled = false;

            // Marked as done so that no later release can also change the selection after the open
            // request.
            this.selectionPerformed = true;
            this.PerformOpen();

            return true;
        }

        /// <summary>
        /// Fires a transition to be in drag-in-progress as we will initiate a selection change
        /// once a drag occurs.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected override bool OnDragStarted()
        {
            // Fails and returns false unless a press put the tracker into StateDrag first.
            return this.StateTransition(StateDrag, StateDragInProgress);
        }

        /// <summary>
        /// Default behavior when no selection change has occurred will first make the selection
        /// change and then allow for a Direct Edit (if it is possible).
        /// </summary>
        protected virtual void PerformConditionalSelection()
        {
            if (this.SourceEditPart.SelectionState == EditPartSelectionState.None)
            {
                this.PerformSelection();
            }
            else if (!this.CurrentInput.IsControlKeyDown && !this.CurrentInput.IsShiftKeyDown)
            {
                this.directEditEnabled = true;
            }
        }

        /// <summary>
        /// Sends a direct edit request at the current mouse location to the source editpart.
        /// </summary>
        protected virtual void PerformDirectEdit()
        {
            DirectEditRequest request = new DirectEditRequest();
            request.Location = this.CurrentInput.MouseLocation;

            this.SourceEditPart.PerformRequest(request);
        }

        /// <summary>
        /// Default behavior to perform double clicks.
        /// </summary>
        protected void PerformOpen()
        {
            SelectionRequest request = new SelectionRequest();
            request.Location = this.CurrentInput.MouseLocation;
            request.Type = "open";

            this.SourceEditPart.PerformRequest(request);
        }

        /// <summary>
        /// Default behavior to perform simple selection.
        /// </summary>
        protected virtual void PerformSelection()
        {
            if (this.HasSelectionOccurred)
            {
                return;
            }

            this.selectionPerformed = true;

            IEditPartSelectionProvider provider = this.CurrentViewer.SelectionProvider;
            System.Collections.Generic.IList<IEditPart> selectedEditParts =
                provider.SelectedEditParts;

            // Control toggles membership of this part, shift only appends, and a plain click
            // replaces the whole selection.
            if (this.CurrentInput.IsControlKeyDown)
            {
                if (selectedEditParts.Contains(this.SourceEditPart))
                {
                    provider.Deselect(this.SourceEditPart);
                }
                else
                {
                    provider.AppendSelection(this.SourceEditPart);
                }
            }
            else if (this.CurrentInput.IsShiftKeyDown)
            {
                provider.AppendSelection(this.SourceEditPart);
            }
            else
            {
                provider.Select(this.SourceEditPart);
            }
        }

        #region IDragTracker Members

        /// <summary>
        /// <para>
        /// Performs any required commands that may update the data pipeline or SourceEditPart
        /// visual. This is a method to abide by the IDragTracker interface and since this tool does
        /// not need to handle any such drags its implementation is empty.
        /// </para>
        /// </summary>
        public void CommitDrag()
        {
            // noop
        }

        #endregion
    }
}
