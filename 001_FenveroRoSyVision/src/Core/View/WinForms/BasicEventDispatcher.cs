using System;
using System.Windows.Forms;

namespace Fenvero.RoSyVision.Core.View.WinForms
{
	/// <summary>Provides basic event dispatching capabilities for C# figures in WinForms controls.</summary>
	public class BasicEventDispatcher: IEventDispatcher
	{
		/// <summary>Sets the current control that is owning this dispatcher.</summary>
		public virtual Control Control {
			// Forwards the control to an already created tooltip helper so both use the same
			// control.
			set {
				this.control = value;
				if (toolTipHelper != null) {
					toolTipHelper.Control = value;
				}
			}
		}
		
		/// <inheritdoc/>
		public virtual IFigure FocusOwner {
			get {
				return focusOwner;
			}
			set {
				// Setting the current owner again does nothing.
				if (focusOwner == value) {
					return;
				}
				focusOwner = value;
			}
		}
		
		IFigure IEventDispatcher.FocusOwner {
			get { return this.FocusOwner; }
		}
		
		/// <inheritdoc/>
		public virtual IFigure MouseTarget {
			set {
				this.mouseTarget = value;
			}
		}
		
		/// <inheritdoc/>
		public virtual IFigure Root {
			set {
				this.root = value;
			}
		}
		
		/// <inheritdoc/>
		public virtual bool IsCaptured {
			get {
				return this.isCaptured;
			}
		}
		
		private string CurrentToolTip {
			get {
				
				if (hoverSource != null) {
					return hoverSource.ToolTip;
				} else {
					return null;
				}
			}
		}
		
		protected virtual IFigure CursorTarget {
			get {
				return cursorTarget;
			}
		}
		
		protected virtual ToolTipHelper ToolTipHelper {
			get {
				if (toolTipHelper == null) {
					toolTipHelper = new ToolTipHelper();
					toolTipHelper.Control = control;
				}
				return toolTipHelper;
			}
		}
		
		/// <inheritdoc/>
		public virtual void DispatchFocusGained(EventArgs e) {
		}
		
		/// <inheritdoc/>
		public virtual void DispatchFocusLost(EventArgs e) {
			// Losing window focus clears the focused figure.
			FocusOwner = null;
		}
		
		/// <inheritdoc/>
		public virtual void DispatchKeyDown(KeyEventArgs keyEvent) {
		}
		
		/// <inheritdoc/>
		public virtual void DispatchKeyUp(KeyEventArgs keyEvent) {
		}

		/// <inheritdoc/>
		public virtual void DispatchMouseDown(HandledMouseEventArgs mouseEvent) {
			Receive(mouseEvent);
		}
		
		/// <inheritdoc/>
		public virtual void DispatchMouseUp(HandledMouseEventArgs mouseEvent) {
			Receive(mouseEvent);
		}
		
		/// <inheritdoc/>
		public virtual void DispatchMouseDoubleClicked(HandledMouseEventArgs mouseEvent) {
			Receive(mouseEvent);
		}
		
		/// <inheritdoc/>
		public virtual void DispatchMouseWheel(MouseEventArgs mouseEvent) {
			Receive(mouseEvent);
		}
		
		/// <inheritdoc/>
		public virtual void DispatchMouseMove(HandledMouseEventArgs mouseEvent) {
			Receive(mouseEvent);
		}
		
		/// <inheritdoc/>
		public virtual void DispatchMouseHover(EventArgs eventArgs) {
		}
		
		/// <inheritdoc/>
		public virtual void DispatchMouseEntered(EventArgs eventArgs) {
		}
		
		/// <inheritdoc/>
		public virtual void DispatchMouseExited(EventArgs eventArgs) {
		}

		private void Receive(MouseEventArgs mouseEvent) {
		}
		
		/// <inheritdoc/>
		public virtual void SetCapture(IFigure figure) {
			isCaptured = true;
		}
		
		/// <inheritdoc/>
		public virtual void ReleaseCapture() {
			isCaptured = false;
		}
		
		/// <inheritdoc/>
		public virtual void RequestFocus(IFigure figure) {
			FocusOwner = figure;
		}
		
		/// <inheritdoc/>
		public virtual void RequestRemoveFocus(IFigure figure) {
			// Focus is cleared only when the requesting figure currently owns it, so other figures
			// cannot drop someone else's focus.
			if (FocusOwner == figure) {
				FocusOwner = null;
			}
		}

		public virtual void UpdateCursor() {
		}

		/// <summary>Sets the current target that the mouse is over.</summary>
		/// <param name="f">the figure that the mouse is over.</param>
		protected virtual void SetFigureUnderCursor(IFigure f) {
			// Cursor update runs only when the figure under the cursor actually changes.
			if (cursorTarget == f) {
				return;
			}
			cursorTarget = f;
			UpdateCursor();
		}
		
		protected virtual void SetHoverSource(Figure figure, MouseEventArgs mouseEvent) {
			hoverSource = figure;
			// The helper is created for a non-null figure, and an existing helper is also updated
			// on null so a stale tooltip gets cleared.
			if (figure != null || toolTipHelper != null) {
				this.ToolTipHelper.UpdateToolTip(hoverSource, CurrentToolTip, mouseEvent.X, mouseEvent.Y);
			}
		}
		
		/// <summary>
		/// Updates the figure under the cursor to the figure that
		/// intersects the given position.
		/// </summary>
		/// <param name="mouseEvent">The mouse position, in absolute screen
		/// coordinates.</param>
		protected virtual void UpdateFigureUnderCursor(MouseEventArgs mouseEvent) {
			// While captured, the figure under the cursor is frozen.
			if (!isCaptured) {
				// Requires Root to be set before any mouse move is handled.
				IFigure target = root.FindFigureAt(mouseEvent.X, mouseEvent.Y);
				SetFigureUnderCursor(target);
				if (cursorTarget != hoverSource) {
					UpdateHoverSource(mouseEvent);
				}
			}
		}
		
		/// <summary>Updates the figure use for hover availability.
		/// Usually the hover should be computed on the last figure that
		/// was under the cursor which had a tooltip.
		/// Causes the hover change notification to be sent.</summary>
		protected virtual void UpdateHoverSource(MouseEventArgs mouseEvent) {
			// Walks up from the cursor target to the first figure with a tooltip; if none has one
			// it stops at the root, which becomes the hover source.
			if (cursorTarget != null) {
				bool found = false;
				// Assumes every figure in the parent chain is a Figure; any other IFigure raises
				// InvalidCastException.
				Figure f = (Figure) cursorTarget;
				while (!found && f.Parent != null) {
					if (f.ToolTip != null) {
						found = true;
					} else {
						f = (Figure) f.Parent;
					}
				}
				SetHoverSource(f, mouseEvent);
			} else {
				SetHoverSource(null, mouseEvent);
			}
		}
		
		private ToolTipHelper toolTipHelper;
		
		private bool isCaptured;
		
		private Control control;
		private IFigure root;
		private IFigure mouseTarget;
		private IFigure cursorTarget;
		private IFigure focusOwner;
		private IFigure hoverSource;
	}
}
