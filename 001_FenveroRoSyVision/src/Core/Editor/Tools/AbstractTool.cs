using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using log4net;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.Command;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Layers;

namespace Fenvero.RoSyVision.Core.Editor.Tools
{
    /// <summary>
    /// <para>
    /// Provides an implementation of ITool to be used as an abstract class. This class should not
    /// implement all of the used methods as a normal ITool.
    /// </para>
    /// <para>
    /// This implementation provides event handling for many common Tool events, such as
    /// keyboard input and mouse behavior. It abstracts away small details such as determining
    /// whether or not an effective dragging motion has occured (instead of just within the bounds
    /// of the non-threshold dragging point). Event handling will relay its input to more
    /// specialized methods (named On*) that handle specific events. Subclasses are encouraged to
    /// override/implement as few methods as possible, and certainly not ITool.
    /// </para>
    /// <para>
    /// This class provides access to the states of the tool, notably for drag events; if states are
    /// assigned otherwise (via the StateReceiver) drag events can possibly be lost along the way.
    /// </para>
    /// </summary>
    public class AbstractTool : ITool
    {
        /// <summary>
        /// Half-width, in pixels, of the box around StartLocation that the mouse must leave before
        /// a press becomes a drag; the test in MovedPastThreshold is strict, so a move of exactly
        /// this many pixels on each axis is still not a drag.
        /// </summary>
        public const int DefaultDragThreshold = 5;

        /// <summary>
        /// State that defines that this tool is in an accessible dragging state for accessible
        /// drags such as using alt-arrow keys on the display to move feedback over a target.
        /// </summary>
        protected static readonly State StateAccessibleDrag = new State();
        /// <summary>
        /// State that defines that this tool is in an accessible drag in progress state.
        /// </summary>
        protected static readonly State StateAccessibleDragInProgress = new State();

        /// <summary>
        /// State that defines that this tool is in a drag state for mouse events. Further movment
        /// may trigger a drag in progress event and it is still possible that a drag may not
        /// actually occur (i.e. if the drag tolerances are not met).
        /// </summary>
        protected static readonly State StateDrag = new State();
        /// <summary>
        /// State that defines that this tool is in a dragging state for mouse events.
        /// </summary>
        protected static readonly State StateDragInProgress = new State();

        /// <summary>
        /// State that denotes that this tool is the tool that the domain will handle due to being
        /// activated.
        /// </summary>
        protected static readonly State StateInitial = new State();

        /// <summary>
        /// State that denotes that there is an invalid, or incomplete, state for this tool.
        /// </summary>
        protected static readonly State StateInvalid = new State();

        /// <summary>
        /// State that indicates that this tool is finished and that it is ready to be unloaded or
        /// reset as necessary.
        /// </summary>
        protected static readonly State StateTerminal = new State();

        /// <summary>
        /// Uses the wrapper logger type rather than log4net directly; the logger is keyed by the
        /// declaring type so subclasses share this logger.
        /// </summary>
        private static readonly Fenvero.Util.Logging.ILog log =
            Fenvero.Util.Logging.LogManager.GetLogger(
                MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Null whenever the tool is inactive or the mouse has left a viewer; every member that
        /// touches the viewer must check for null first.
        /// </summary>
        private IEditPartViewer currentViewer;
        private Cursor defaultCursor;
        private Cursor disabledCursor;
        private EditDomain domain;
        private Point start;
        /// <summary>
        /// Starts null until Activate runs, and IsInState passes this value to RepresentsState, so
        /// state checks before activation depend on how State handles a null argument.
        /// </summary>
        private State state;
        /// <summary>
        /// Read by OnFinished: true loads the domain's default tool, false reactivates this tool in
        /// place.
        /// </summary>
        private bool unloadWhenFinished = true;

        /// <summary>
        /// Drag threshold value.
        /// </summary>
        private int dragThreshold = DefaultDragThreshold;

        #region ITool Members

        /// <summary>
        /// Gets or sets the editor domain.
        /// </summary>
        /// <value>The editor domain.</value>
        public virtual EditDomain EditDomain
        {
            get
            {
                return domain;
            }
            set
            {
                domain = value;
            }
        }

        /// <summary>
        /// <para>
        /// Gets and sets the EditDomain for this tool. A tool should only ever have one EditDomain
        /// for its entire life cycle.
        /// </para>
        /// <para>
        /// By calling Activate()/Deactivate() the Tool implementation will be able to perform basic
        /// setup and breakdown action, such as adding and removing feedback from a figure layer,
        /// connecting and disconnecting event handlers, et cetera.
        /// </para>
        /// </summary>
        /// <value></value>
        EditDomain ITool.EditDomain
        {
            set
            {
                this.EditDomain = value;
            }
        }

        /// <summary>
        /// <para>
        /// Gets and sets the current IEditPartViewer for the active IEditDomain.
        /// </para>
        /// </summary>
        public virtual IEditPartViewer Viewer
        {
            set
            {
                CurrentViewer = value;
            }
        }

        /// <summary>
        /// <para>
        /// Sets some properties for the Tool to use. Implementors should define their own handling
        /// for properties that are relevant to their function.
        /// </para>
        /// </summary>
        /// <value></value>
        public virtual IDictionary<object, object> Properties
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                foreach (KeyValuePair<object, object> pair in value)
                {
                    ApplyProperty(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// get/sets the current IEditPartViewer. This typically defines itself by a mouse entering a
        /// viewer, (although it also may be very applicable in mouse down-mouse up events, too).
        /// This value will almost always be set to non-null while on mouse events, but can be null
        /// if the tool is in the background for some reason (such as no editor open). Further,
        /// shifting between viewers is bound to happen, hence the property.
        /// </summary>
        protected virtual IEditPartViewer CurrentViewer
        {
            get
            {
                return this.currentViewer;
            }
            set
            {
                // Skipping an unchanged viewer keeps the cursor from being reset and the mouse
                // location from being overwritten on every event, since each handler assigns the
                // viewer again.
                if (this.currentViewer == value)
                {
                    return;
                }

                // The old viewer's cursor is cleared before switching, so a tool cursor is not
                // left behind on a viewer the tool no longer drives.
                this.Cursor = null;
                this.currentViewer = value;

                if (this.currentViewer != null)
                {
                    // In case mouse events aren't occuring, we still need to get a tooltip mouse
                    // point and update the request, if desired, when first becoming active.
                    this.CurrentInput.MouseLocation = this.currentViewer.Control.PointToClient(Cursor.Position);
                }

                // Does nothing while the tool is inactive, because RefreshCursor checks IsActive.
                this.RefreshCursor();
            }
        }

        /// <summary>
        /// <para>
        /// How the state of the IEditDomain should be represented w.r.t. this (ITool) object. The
        /// tool should be able to recognize that it has full control of the editor and the
        /// integrity with which it receives the state feedback determines the quality of tool
        /// experience.
        /// </para>
        /// </summary>
        protected virtual State State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// Attempts to set the cursor of the viewer.
        /// </summary>
        /// <value>The cursor.</value>
        protected virtual Cursor Cursor
        {
            set
            {
                if (this.CurrentViewer != null)
                {
                    this.CurrentViewer.SetCursor(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the default cursor for this tool. This is the cursor that is usually in the
        /// this.Cursor property so long as this.Cursor has not changed aside from the DefaultCursor
        /// property.
        /// </summary>
        /// <value>The default cursor.</value>
        protected virtual Cursor DefaultCursor
        {
            get
            {
                return this.defaultCursor;
            }
            set
            {
                if (this.defaultCursor == value)
                {
                    return;
                }

                this.defaultCursor = value;
                this.RefreshCursor();
            }
        }

        /// <summary>
        /// Gets or sets the disabled cursor, which defaults to the default cursor if unset or null.
        /// </summary>
        /// <value>The disabled cursor, or null if the DefaultCursor value.</value>
        protected virtual Cursor DisabledCursor
        {
            get
            {
                // Falling back to DefaultCursor means a tool that never sets a disabled cursor
                // shows the same cursor whether or not its command can run.
                return this.disabledCursor == null ? this.DefaultCursor : this.disabledCursor;
            }
            set
            {
                if (this.disabledCursor == value)
                {
                    return;
                }

                this.disabledCursor = value;
                this.RefreshCursor();
            }
        }

        /// <summary>
        /// Simple data struct to keep track of the input at a given state. Note that unlike overall
        /// state this isn't guaranteed to be accurate across states, but tries to be.
        /// </summary>
        protected virtual Input CurrentInput
        {
            get
            {
                // Created lazily so the modifier and location queries never see a null Input, even
                // before the first event arrives.
                if (this.currentInput == null)
                {
                    this.currentInput = new Input();
                }

                return this.currentInput;
            }
        }

        /// <summary>
        /// The name of the command relateing to this tool. Used for command names which need to be
        /// set and as a CommandStack name for when they are newly created. It's read-only and
        /// subclasses should define the name as they see fit.
        /// </summary>
        protected virtual string CommandName
        {
            get { return null; }
        }

        /// <summary>
        /// Defines the "current command" which is executable for the current state.
        /// </summary>
        protected virtual ICommand Command
        {
            get
            {
                // The base command can never run; subclasses that execute work must override this.
                return UnexecutableCommand.Instance;
            }
        }

        /// <summary>
        /// Gets or sets the current command, which is executed on a mouse up event, typically.
        /// </summary>
        protected virtual ICommand CurrentCommand
        {
            get
            {
                return this.currentCommand;
            }
            set
            {
                this.currentCommand = value;
                // The cursor depends on whether the command can execute, so it is refreshed
                // whenever the command is replaced.
                this.RefreshCursor();
            }
        }

        /// <summary>
        /// Drag threshold value, if movePasttThreshold is true, or if the mouse is dragged to a
        /// distance greater than this value from the initial point that the mouse is down at then a
        /// drag has occured.
        /// </summary>
        public virtual int DragThreshold
        {
            get { return this.dragThreshold; }
            set { this.dragThreshold = value; }
        }

        private bool isActive;

        /// <summary>
        /// Indicates that this (ITool) object is active and handling events on a per-event basis.
        /// When false, this (ITool) object is inactive and should not be expected to handle any
        /// events.
        /// </summary>
        protected virtual bool IsActive
        {
            get { return this.isActive; }
            set { this.isActive = value; }
        }

        private bool movedPastThreshold;

        /// <summary>
        /// True if the mouse has been dragged past the starting point by a set threshold.
        /// </summary>
        protected virtual bool MovedPastThreshold
        {
            get
            {
                // Once the threshold is passed the flag stays set, so moving back near the start
                // does not end the drag; only the StartLocation setter and Reset clear it.
                if (this.movedPastThreshold)
                {
                    return true;
                }

                Point p = this.StartLocation;
                Point q = Location;
                // Each axis is tested on its own rather than by distance. Example: with a
                // threshold of 5 and a start at (10,10), a move to (16,10) passes, while a move to
                // (15,15) does not.
                if (Math.Abs(p.X - q.X) > DragThreshold
                    || Math.Abs(p.Y - q.Y) > DragThreshold)
                {
                    this.movedPastThreshold = true;
                }

                return this.movedPastThreshold;
            }
        }

        private bool isHoverActive;

        /// <summary>
        /// Indiciates whether hover events are currently active or not.
        /// </summary>
        protected virtual bool IsHoverActive
        {
            get { return this.isHoverActive; }
            set { this.isHoverActive = value; }
        }

        /// <summary>
        /// True if the ITool is in some form of drag state.
        /// </summary>
        protected virtual bool IsInDragInProgress
        {
            get
            {
                // Covers only the in-progress states; StateDrag and StateAccessibleDrag, where the
                // threshold may not yet be met, count as not dragging.
                return this.IsInState(StateDragInProgress)
                    || this.IsInState(StateAccessibleDragInProgress);
            }
        }

        private bool finishWhenExited;

        /// <summary>
        /// Flag that controls whether or not the tool, once finished, signals its EditDomain to load
        /// the default tool instead of reactivating itself. Defaults to true.
        /// </summary>
        protected virtual bool UnloadWhenFinished
        {
            get { return this.unloadWhenFinished; }
            set { this.unloadWhenFinished = value; }
        }

        /// <summary>
        /// Flag that controls whether or not the tool is finished automatically when the mouse
        /// leaves the viewer. This is useful for situations where the tool has been entered by the
        /// mouse, but has, for some reason, not been unloaded before the mouse left. Note that this
        /// flag defaults to false.
        /// </summary>
        protected virtual bool FinishWhenExited
        {
            get { return this.finishWhenExited; }
            set { this.finishWhenExited = value; }
        }

        /// <summary>
        /// Returns the change in size from the starting drag point to the current drag point. If no
        /// dragging or mouse down has occurred the size will be {0,0}.
        /// </summary>
        protected virtual Size DragMoveDelta
        {
            get
            {
                // Example: a start at (10,10) and a location of (25,4) give a delta of (15,-6).
                return (Size)(Location - (Size)StartLocation);
            }
        }

        /// <summary>
        /// Returns the last known position of the mouse.
        /// </summary>
        protected virtual Point Location
        {
            get { return this.CurrentInput.MouseLocation; }
        }

        /// <summary>
        /// Gets or sets the initial mouse down location. Defaults to (0,0) for each new event/tool
        /// pass.
        /// </summary>
        protected virtual Point StartLocation
        {
            get
            {
                return this.start;
            }
            set
            {
                this.start = value;
                // A new press point starts a new threshold test, so the sticky flag from the
                // previous drag is cleared here.
                this.movedPastThreshold = false;
            }
        }

        /// <summary>
        /// Default implementation that will handle when the ESC key is pushed and signal a
        /// deactivation of the tool to its EditDomain.
        /// </summary>
        /// <param name="keyEvent"></param>
        /// <returns></returns>
        protected virtual bool AcceptAbort(KeyEventArgs keyEvent)
        {
            return keyEvent.KeyCode == Keys.Escape;
        }

        /// <summary>
        /// Prepares the tool for action and sets the current EditPartViewer into which displays
        /// this tool if it is active. A tool can be deactivated when it is no longer used.
        /// </summary>
        public virtual void Activate()
        {
            // Overriding subclasses should (generally) call their super's implementation first,
            // unless it makes sense to not anticipate the event handler otherwise (i.e. the super
            // can reset state for the subclass).
            this.Reset();
            // State is set after Reset, so overrides of Reset cannot see or depend on the new
            // initial state.
            this.State = StateInitial;
            IsActive = true;
        }

        /// <summary>
        /// Disconnects the tool from interacting with the world - detailed interactions
        /// additionally have to be handled at the implementor level.
        /// </summary>
        public virtual void Deactivate()
        {
            // IsActive is cleared first so that setting the viewer to null below does not push a
            // calculated cursor onto it; RefreshCursor does nothing while inactive.
            IsActive = false;

            this.CurrentViewer = null;

            this.State = StateTerminal;
        }

        /// <summary>
        /// Subclasses should implement logic for handling arrow keys that may affect the current
        /// editpart. This could be operational for many reasons, in particular it facilitates
        /// powerful tools to allow for accessible means to alter the location and size of the
        /// feedback during a drag operation.
        /// </summary>
        /// <param name="keyEvent"></param>
        /// <returns></returns>
        protected virtual bool AcceptArrowKey(KeyEventArgs keyEvent)
        {
            // Arrow keys are accepted only while idle or in an accessible drag; they are refused
            // during a mouse drag.
            if (!this.IsInState(StateInitial)
                && !this.IsInState(StateAccessibleDrag)
                    && !this.IsInState(StateAccessibleDragInProgress))
            {
                return false;
            }

            Keys keycode = keyEvent.KeyCode;
            return keycode == Keys.Up
                || keycode == Keys.Right
                || keycode == Keys.Down
                || keycode == Keys.Left;
        }

        /// <summary>
        /// Subclasses should implement logic for handling return keys that occur during an
        /// accessible drag event. This allows for the driving of feedback during such drags.
        /// </summary>
        /// <param name="keyEvent"></param>
        /// <returns></returns>
        protected virtual bool AcceptDragCommit(KeyEventArgs keyEvent)
        {
            return this.IsInState(StateAccessibleDragInProgress)
                && keyEvent.KeyCode == Keys.Return;
        }

        /// <summary>
        /// <para>
        /// Finds the ILayerManager from the IEditPart registry of the current IEditPartViewer.
        /// </para>
        /// </summary>
        /// <seealso cref="LayerConstants.Id"/>
        /// <returns></returns>
        protected ILayerManager FindLayerManager()
        {
            if (this.CurrentViewer == null)
            {
                return null;
            }

            IEditPart part;
            // The layer manager is found through the registry under LayerConstants.Id; if nothing
            // is registered there, or the entry is not an ILayerManager, the result is null.
            if (!this.CurrentViewer.EditPartRegistry.TryGetValue(LayerConstants.Id, out part))
            {
                return null;
            }

            return part as ILayerManager;
        }

        /// <summary>
        /// Finds an editpart contribution layer (if it exists) based upon an appropriate layer key.
        /// Before finding, this will search first on the EditPartRegistry for the current
        /// IEditPartViewer for a registered ILayerManager and then finds the layer by its key.
        /// </summary>
        /// <param name="layerKey">the key from which to find the layer.</param>
        /// <returns></returns>
        protected IFigure FindLayer(object layerKey)
        {
            ILayerManager mgr = this.FindLayerManager();
            if (mgr == null)
            {
                return null;
            }
            return mgr.GetLayer(layerKey);
        }

        /// <summary>
        /// <para>
        /// Simple wrapper for adding figure to the feedback layer managed by the ILayerManager
        /// registry simply by locating it.
        /// </para>
        /// </summary>
        /// <param name="figure"></param>
        protected virtual void AddFeedback(IFigure figure)
        {
            // When no feedback layer is found, the figure is not added and no error is raised;
            // callers cannot tell whether feedback appears.
            IFigure layer = this.FindLayer("Feedback Layer");

            if (layer != null)
            {
                layer.Add(figure);
            }
        }

        /// <summary>
        /// <para>
        /// Simple wrap for removing a figure from the feedback layer managed by the ILayerManager
        /// registry simply by locating it.
        /// </para>
        /// </summary>
        /// <param name="figure"></param>
        protected void RemoveFeedback(IFigure figure)
        {
            IFigure layer = this.FindLayer("Feedback Layer");

            if (layer != null)
            {
                layer.Remove(figure);
            }
        }

        /// <summary>
        /// <para>
        /// Called when the tool's IEditPartViewer gains focus.
        /// </para>
        /// </summary>
        /// <param name="e">the cause for the event</param>
        /// <param name="viewer">the viewer that gained focus</param>
        public virtual void FocusGained(EventArgs e, IEditPartViewer viewer)
        {
            // Focus events are not filtered by IsViewerImportant, unlike the key and mouse
            // handlers.
            this.Viewer = viewer;
            this.OnFocusGained();
        }

        /// <summary>
        /// <para>
        /// Called when the tool's IEditPartViewer loses focus.
        /// </para>
        /// </summary>
        /// <param name="e">the cause for the event</param>
        /// <param name="viewer">the viewer that lost the focus</param>
        public virtual void FocusLost(EventArgs e, IEditPartViewer viewer)
        {
            this.Viewer = viewer;
            this.OnFocusLost();
        }

        /// <summary>
        /// <para>
        /// Handles a key down over a given IEditPartViewer.
        /// </para>
        /// </summary>
        /// <param name="keyEvent">the event which was sent</param>
        /// <param name="viewer">the target viewer</param>
        public virtual void KeyDown(KeyEventArgs keyEvent, IEditPartViewer viewer)
        {
            if (!IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;
            this.CurrentInput.SetInput(keyEvent);
            this.OnKeyDown(keyEvent);
        }

        /// <summary>
        /// <para>
        /// Handles a key up over a given IEditPartViewer.
        /// </para>
        /// </summary>
        /// <param name="keyEvent">the event which was sent</param>
        /// <param name="viewer">the target viewer</param>
        public virtual void KeyUp(KeyEventArgs keyEvent, IEditPartViewer viewer)
        {
            if (!IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;
            this.CurrentInput.SetInput(keyEvent);
            this.OnKeyUp(keyEvent);
        }

        /// <summary>
        /// <para>
        /// Handles a mouse down over a given IEditPartViewer.
        /// </para>
        /// </summary>
        /// <param name="mouseEvent">the generic mouse event</param>
        /// <param name="viewer">the target viewer</param>
        /// <remarks>some events can be at the mercy of the source being handled elsewhere</remarks>
        public virtual void MouseDown(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (!this.IsViewerImportant(viewer))
            {
                // Left unhandled so that the viewer's own processing goes on for viewers this tool
                // ignores.
                mouseEvent.Handled = false;
                return;
            }

            this.Viewer = viewer;
            this.CurrentInput.SetInput(mouseEvent);
            // Each press resets the drag origin and the threshold flag, so each drag is measured
            // from its own press.
            this.StartLocation = mouseEvent.Location;
            mouseEvent.Handled = this.OnButtonDown(mouseEvent.Button);
            log.Debug("Mouse down handled " + mouseEvent.Handled);
        }

        /// <summary>
        /// <para>
        /// Handles a mouse up over a given IEditPartViewer.
        /// </para>
        /// </summary>
        /// <param name="mouseEvent">the generic mouse event</param>
        /// <param name="viewer">the target viewer</param>
        /// <remarks>some events can be at the mercy of the source being handled elsewhere</remarks>
        public virtual void MouseUp(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (!this.IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;
            this.CurrentInput.SetInput(mouseEvent);
            mouseEvent.Handled = this.OnButtonUp(mouseEvent.Button);
            log.Debug("Mouse up handled " + mouseEvent.Handled);
        }

        /// <summary>
        /// <para>
        /// Handles a mouse double click over a given IEditPartViewer.
        /// </para>
        /// </summary>
        /// <param name="mouseEvent">the generic mouse event</param>
        /// <param name="viewer">the target viewer</param>
        /// <remarks>some events can be at the mercy of the source being handled elsewhere</remarks>
        public virtual void MouseDoubleClick(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (!this.IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;
            this.CurrentInput.SetInput(mouseEvent);
            mouseEvent.Handled = this.OnDoubleClick(mouseEvent.Button);
        }

        /// <summary>
        /// <para>
        /// Handles a mouse wheeling event over a given IEditPartViewer.
        /// </para>
        /// </summary>
        /// <param name="mouseEvent">the generic mouse event</param>
        /// <param name="viewer">the target viewer</param>
        /// <remarks>some events can be at the mercy of the source being handled elsewhere</remarks>
        public virtual void MouseWheel(MouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            // Wheel events are passed on only while the tool is idle, so scrolling cannot disturb
            // a drag in progress.
            if (this.IsInState(StateInitial) && this.IsViewerImportant(viewer))
            {
                this.Viewer = viewer;
                this.CurrentInput.SetInput(mouseEvent);
                this.OnMouseWheel(mouseEvent);
            }
        }

        /// <summary>
        /// Handles a mouse movement over a given IEditPartViewer; this is an important function and
        /// it is probably within more derived classes that drags become validated due to the
        /// tracking of mouse movements.
        /// </summary>
        /// <param name="mouseEvent">the generic mouse event</param>
        /// <param name="viewer">the target viewer</param>
        /// <remarks>some events can be at the mercy of the source being handled elsewhere</remarks>
        public virtual void MouseMove(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (!this.IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;
            this.CurrentInput.SetInput(mouseEvent);

            // Important to note: we don't have the OS installed drag threshold logic working here
            // and d&d isn't initiated via .net framework (for ease of use) - so we have to make our
            // own drag events in extended classes: MouseDrag

            // Handle accessible dragging event
            if (this.IsInState(StateAccessibleDragInProgress))
            {
                this.OnDragInProgress();
                return;
            }

            mouseEvent.Handled = this.OnMove();
        }

        /// <summary>
        /// Handles a mouse hover event from the viewer (this is likely a derivation from a MouseMove
        /// event).
        /// </summary>
        /// <param name="mouseEvent"></param>
        /// <param name="viewer"></param>
        public virtual void MouseHover(EventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (!this.IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;
            this.OnHover();
        }

        /// <summary>
        /// Handles mouse drag events, which are fired when the mouse cursor is in a drag state and
        /// is still moving or waiting. This differs from a normal move event in that it only fires
        /// if some mouse button is still down.
        /// </summary>
        /// <param name="mouseEvent"></param>
        /// <param name="viewer"></param>
        public virtual void MouseDrag(MouseEventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (!this.IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;

            // Keep track of whether or not moving now and before causes a threshold pass through
            bool hadPreviouslyMoved = this.MovedPastThreshold;

            // update on event - for MovedPastThreshold property
            this.CurrentInput.SetInput(mouseEvent);

            // drag event
            this.OnDrag();

            if (this.MovedPastThreshold)
            {
                if (!hadPreviouslyMoved)
                {
                    // Fires exactly once per press: only on the event where the threshold is first
                    // crossed, and always before the first OnDragInProgress.
                    this.OnDragStarted();
                }

                this.OnDragInProgress();
            }
        }

        /// <summary>
        /// Handles the event for when the mouse has entered the IEditPartViewer (the current
        /// IEditPartViewer property will also be set before this is called).
        /// </summary>
        /// <param name="mouseEvent">The data about the system event</param>
        /// <param name="viewer">The specific viewer entered</param>
        public virtual void ViewerEntered(EventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (!this.IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;
            this.OnViewerEntered();
        }

        /// <summary>
        /// <para>
        /// Handles the event for when the mouse has exited the IEditPartViewer (the current
        /// IEditPartViewer property will also be set to null after this is called).
        /// </para>
        /// </summary>
        /// <param name="mouseEvent">The data about the system event</param>
        /// <param name="viewer">The specific viewer exited (current viewer)</param>
        public virtual void ViewerExited(EventArgs mouseEvent, IEditPartViewer viewer)
        {
            if (!this.IsViewerImportant(viewer))
            {
                return;
            }

            this.Viewer = viewer;
            this.OnViewerExited();

            // currently being used as a means to clean up post-display viewer cleanup
            this.Viewer = null;
        }

        /// <summary>
        /// Resets the tool to its empty state, which is typically as a result of finishing an
        /// action or being unloaded (in the case of editors, when you close a child).
        /// </summary>
        protected virtual void Reset()
        {
            // Clears the field directly instead of setting StartLocation, so the stored press
            // point is kept until the next press.
            this.movedPastThreshold = false;
            this.IsHoverActive = false;
        }

        /// <summary>
        /// <para>
        /// Returns true if state is representative of the current state.
        /// </para>
        /// <para>
        /// This will be the first state checked by any of the StateTransition methods of the
        /// IEditDomain's current tool (which must be this class).
        /// </para>
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        protected virtual bool IsInState(State state)
        {
            // The argument is asked whether it represents the current state, so a State can stand
            // for more than one state.
            return state.RepresentsState(this.State);
        }

        /// <summary>
        /// <para>
        /// Transitions the editpart from start to end if and only if we are in the start state.
        /// </para>
        /// </summary>
        /// <param name="start">the origin state</param>
        /// <param name="end">the destination state</param>
        protected bool StateTransition(State start, State end)
        {
            // Returns false and leaves the state unchanged when the tool is not in start, so
            // callers can use the result as a guard.
            if (IsInState(start))
            {
                this.State = end;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when a mouse button is clicked. This should not comfirm, but simply acknowledge,
        /// the existence of a press (or down) action.
        /// </summary>
        /// <param name="button">the button which was clicked</param>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnButtonDown(MouseButtons button)
        {
            return false;
        }

        /// <summary>
        /// Called when a mouse button is released. This should confirm the previous MouseDown event
        /// and from this event we may execute our CurrentCommand.
        /// </summary>
        /// <param name="button">the button which was released</param>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnButtonUp(MouseButtons button)
        {
            return false;
        }

        /// <summary>
        /// Called when the command stack has changed.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnCommandStackChanged()
        {
            // Invalidate the Tool state. Only reset after being used again.
            if (!(this.IsInState(StateInitial) || this.IsInState(StateInvalid)))
            {
                // mark invalid state and inform on preview as needed
                this.State = StateInvalid;
                this.OnInvalidInput();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when a mouse button has been double-clicked (i.e. click event which then results
        /// in another click within the system's double click timeout threshold).
        /// </summary>
        /// <param name="button">button which was double-clicked</param>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnDoubleClick(MouseButtons button)
        {
            return false;
        }

        /// <summary>
        /// Called when the mouse wheel is moved while over an IEditPartViewer.
        /// </summary>
        /// <param name="mouseEvent">the event which occured</param>
        /// <returns>true if the event has been handled and doesn't need to be passed along for more
        /// handling.</returns>
        protected virtual bool OnMouseWheel(MouseEventArgs mouseEvent)
        {
            return false;
        }

        /// <summary>
        /// Called when the mouse has been dragged by some amount.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnDrag()
        {
            return false;
        }

        /// <summary>
        /// Called while the mouse is already in a drag state and has moved.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnDragInProgress()
        {
            return false;
        }

        /// <summary>
        /// Called when the mouse has just started a drag event from a mouse down (and threshold
        /// check).
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnDragStarted()
        {
            return false;
        }

        /// <summary>
        /// This is called when we have finished executing an EditPart via a user event (mouse
        /// commit or keyboard press). It represents the end of our tool's usage. In this case, it
        /// will automatically unload this tool (a cleanup in reality).
        /// </summary>
        protected virtual void OnFinished()
        {
            // Signal that we want the current tool to be unloaded at the conclusion of the current
            // request and instead load the EditDomain's default tool.
            if (this.UnloadWhenFinished)
            {
                this.EditDomain.LoadDefaultTool();
            }
            else
            {
                this.Reactivate();
            }
        }

        /// <summary>
        /// This event is fired when an IEditPartViewer has been focused after having not had focus.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling</returns>
        protected virtual bool OnFocusGained()
        {
            return false;
        }

        /// <summary>
        /// This event is fired when an IEditPartViewer has been unfocused.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling</returns>
        protected virtual bool OnFocusLost()
        {
            return false;
        }

        /// <summary>
        /// This event is fired when the mouse pauses (after moving) in a execute-ready state, if
        /// MouseHover is enabled.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling</returns>
        protected virtual bool OnHover()
        {
            return false;
        }

        /// <summary>
        /// <para>
        /// This event indicates an erroneous condition has been encountered in the unfinished run
        /// of the IEditPart. For instance, if the mouse exited the viewer during a distinct drag
        /// this will be fired.
        /// </para>
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnInvalidInput()
        {
            return false;
        }

        /// <summary>
        /// Event handler for key pressed events. Typically a key event will result in selecting
        /// non-visual or interactive IEditPart types, i.e. properties or handles, etc.
        /// </summary>
        /// <param name="e">the lower-level information about the key event.</param>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnKeyDown(KeyEventArgs e)
        {
            if (AcceptAbort(e))
            {
                // Escape always hands control back to the default tool, whatever the current
                // state.
                this.EditDomain.LoadDefaultTool();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the event of a key being released. This is typically for confirming actions that
        /// were started from a key-down event, or for directly handling key press events without
        /// initial press nuances.
        /// </summary>
        /// <param name="e">the lower-level information about the key event.</param>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnKeyUp(KeyEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Event handler for mouse move events. This event is not fired while dragging occurs but
        /// more occurs while the mouse is not in a clicked state. This can also be fired when there
        /// is keyboard-driven drags, within IEditPartViewers that support this, as well.
        /// </summary>
        /// <returns>true if the event was handled and shouldn't require the underlying control to
        /// process its default commands.</returns>
        protected virtual bool OnMove()
        {
            return false;
        }

        /// <summary>
        /// This method is called when the mouse enters an IEditPartViewer field of view.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnViewerEntered()
        {
            return false;
        }

        /// <summary>
        /// This method is called when the mouse leaves an IEditPartViewer field of view.
        /// </summary>
        /// <returns>true if the event was handled and doesn't need to be passed along for further
        /// handling.</returns>
        protected virtual bool OnViewerExited()
        {
            // Reads the field, not the virtual FinishWhenExited property, so overrides of the
            // property are not seen here.
            if (this.finishWhenExited)
            {
                this.OnFinished();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Subclass tools can override this to filter for only events that occur over the viewer
        /// that they have right to access the editor with. By default all events are important.
        /// </summary>
        /// <param name="viewer">the viewer doing the event processing</param>
        /// <returns>true, by default, and false to disallow processing from that given
        /// source</returns>
        protected virtual bool IsViewerImportant(IEditPartViewer viewer)
        {
            return true;
        }

        /// <summary>
        /// Rather than be bound by having offset feedback, or letting the window be clipped, we can
        /// place the mouse in-bounds by setting its location each time the mouse is offset and off
        /// the screen (i.e. the drag starting point is off the screen).
        /// </summary>
        /// <param name="location"></param>
        protected void PlaceMouseInViewer(Point location)
        {
            // This method can not continue.
            if (CurrentViewer == null)
            {
                return;
            }

            // Simple bind calculations
            System.Drawing.Rectangle controlRectangle = CurrentViewer.Control.ClientRectangle;

            // Clip variant - simple capping let the drawing deal with object space > ClientRectangle.
            // X bounds
            if (location.X > (controlRectangle.Right - 1))
            {
                location.X = (controlRectangle.Right - 1);
            }
            else if (location.X < controlRectangle.X)
            {
                location.X = controlRectangle.X;
            }

            // Y bounds
            if (location.Y > (controlRectangle.Bottom - 1))
            {
                location.Y = (controlRectangle.Bottom - 1);
            }
            else if (location.Y < controlRectangle.Y)
            {
                location.Y = controlRectangle.Y;
            }

            // Cursor.Position takes screen coordinates, and the clamp above uses the client
            // rectangle, so the clamped point is converted to the screen.
            Cursor.Position = CurrentViewer.Control.PointToScreen(location);
        }

        /// <summary>
        /// <para>
        /// Deactivates and reactivates this tool. If the previous viewer still has focus, it is
        /// set as the viewer again after the reactivation.
        /// </para>
        /// <para>
        /// Intended use is to call this method after finishing a tool's work in order for the tool
        /// itself to not have to worry about unloading itself.
        /// </para>
        /// </summary>
        protected virtual void Reactivate()
        {
            // The viewer is captured first because Deactivate sets CurrentViewer to null.
            IEditPartViewer oldViewer = this.CurrentViewer;

            this.Deactivate();
            this.Activate();

            if (oldViewer != null)
            {
                System.Windows.Forms.Control control = oldViewer.Control;
                // The viewer is restored only if its control still exists and still has focus, so
                // a closed or unfocused viewer is not picked up again.
                if (control != null && !control.IsDisposed && control.Focused)
                {
                    this.Viewer = oldViewer;
                }
            }
        }

        /// <summary>
        /// Forcibly refreshes the cursor from scratch (this could be an expensive call in the case)
        /// </summary>
        protected virtual void RefreshCursor()
        {
            if (this.IsActive)
            {
                this.Cursor = this.CalculateCursor();
            }
        }

        /// <summary>
        /// Calculates the cursor to be used by the current state, generally speaking.
        /// </summary>
        /// <returns></returns>
        protected virtual Cursor CalculateCursor()
        {
            // A finished tool clears the cursor rather than choosing one.
            if (this.IsInState(StateTerminal))
            {
                return null;
            }

            ICommand cmd = this.CurrentCommand;

            // A null command counts as not executable and shows the disabled cursor.
            if (cmd == null || !cmd.CanExecute())
            {
                return this.DisabledCursor;
            }

            return this.DefaultCursor;
        }

        /// <summary>
        /// Sets the event capturing for tool-specific events, overriding the normal routing of
        /// events on the IEditPartViewer.
        /// </summary>
        protected virtual void SetToolCapture()
        {
            if (this.CurrentViewer != null)
            {
                this.CurrentViewer.RouteEventsToEditDomain = true;
            }
        }

        /// <summary>
        /// Releases the capturing of events inside of the current IEditPartViewer and restores
        /// normal event-handling process of the viewer.
        /// </summary>
        protected virtual void ReleaseToolCapture()
        {
            if (this.CurrentViewer != null)
            {
                this.CurrentViewer.RouteEventsToEditDomain = false;
            }
        }

        /// <summary>
        /// Applies a property setting to this tool. This is an empty, no-op, implementation; it is
        /// called for each entry set through the Properties property.
        /// </summary>
        /// <param name="key">the key against which a supported property is set.</param>
        /// <param name="value">the value applied at key</param>
        protected void ApplyProperty(object key, object value)
        {
        }

        #endregion

        /// <summary>
        /// Simple data struct to keep track of the input at a given state. Note that unlike overall
        /// state this isn't guaranteed to be accurate across states, but tries to be.
        /// </summary>
        protected class Input
        {
            private KeyEventArgs keyEvent;
            private MouseEventArgs mouseEvent;

            private Point mouseLocation;

            #region Input Members

            /// <summary>
            /// Gets or sets the mouse location.
            /// </summary>
            /// <value>The last known mouse location.</value>
            public Point MouseLocation
            {
                get
                {
                    return this.mouseLocation;
                }
                set
                {
                    this.mouseLocation = value;
                }
            }

            /// <summary>
            /// Gets a value indicating whether <b>Alt</b> key is down; otherwise, <see langword="false"/>.
            /// </summary>
            /// <value><b>true</b> if alt key was down; otherwise, <b>false</b>.</value>
            public bool IsAltKeyDown
            {
                get
                {
                    // Modifier state comes from the last key event only, so it stays at its old
                    // value until another key event arrives.
                    return this.keyEvent != null && this.keyEvent.Alt;
                }
            }

            /// <summary>
            /// Gets a value indicating whether <b>Control</b> key is down; otherwise, <see langword="false"/>.
            /// </summary>
            /// <value><c>true</c> if control key was down; otherwise, <c>false</c>.</value>
            public bool IsControlKeyDown
            {
                get
                {
                    return this.keyEvent != null && this.keyEvent.Control;
                }
            }

            /// <summary>
            /// Gets a value indicating whether <b>Shift</b> key is down; otherwise, <see langword="false"/>.
            /// </summary>
            /// <value><c>true</c> if shift key was down; otherwise, <c>false</c>.</value>
            public bool IsShiftKeyDown
            {
                get
                {
                    return this.keyEvent != null && this.keyEvent.Shift;
                }
            }

            /// <summary>
            /// Gets a value indicating whether any mouse button is down;
            /// otherwise, <see langword="false"/>.
            /// </summary>
            /// <value><c>true</c> if any mouse button is down; otherwise, <c>false</c>.</value>
            public bool IsAnyButtonDown
            {
                get
                {
                    // A mouse event with no button, such as a plain move, leaves this false.
                    return this.mouseEvent != null
                        && (this.mouseEvent.Button & (MouseButtons.Left
                        | MouseButtons.Middle | MouseButtons.Right
                        | MouseButtons.XButton1 | MouseButtons.XButton2)) != 0;
                }
            }

            /// <summary>
            /// Sets the input.
            /// </summary>
            /// <param name="keyEvent">The key event.</param>
            public void SetInput(KeyEventArgs keyEvent)
            {
                this.keyEvent = keyEvent;
            }

            /// <summary>
            /// Sets the input.
            /// </summary>
            /// <param name="mouseEvent">The mouse event.</param>
            public void SetInput(MouseEventArgs mouseEvent)
            {
                this.mouseEvent = mouseEvent;
                // Every mouse event updates the location used by Location, the threshold test and
                // the requests.
                this.MouseLocation = mouseEvent.Location;
            }

            #endregion
        }

        private Input currentInput;

        private ICommand currentCommand;
    }
}
