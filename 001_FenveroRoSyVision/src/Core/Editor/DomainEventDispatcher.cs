using System;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.View.WinForms;

namespace Fenvero.RoSyVision.Core.Editor {
	/// <summary>
	/// Hands the control's input events to an <see cref="EditDomain"/>, and so to its active tool,
	/// for one viewer. A move with a mouse button held is passed on as a drag.
	/// </summary>
	public class DomainEventDispatcher : BasicEventDispatcher {
		readonly EditDomain domain;
		readonly IEditPartViewer viewer;

		/// <summary>
		/// Creates a dispatcher for the events of the given viewer.
		/// </summary>
		public DomainEventDispatcher(EditDomain domain, IEditPartViewer viewer) {
			this.domain = domain;
			this.viewer = viewer;
		}

		/// <inheritdoc />
		public override void DispatchFocusGained(EventArgs e) {
			base.DispatchFocusGained(e);
			domain.FocusGained(e, viewer);
		}

		/// <inheritdoc />
		public override void DispatchFocusLost(EventArgs e) {
			base.DispatchFocusLost(e);
			domain.FocusLost(e, viewer);
		}

		/// <inheritdoc />
		public override void DispatchKeyDown(KeyEventArgs keyEvent) {
			base.DispatchKeyDown(keyEvent);
			domain.KeyDown(keyEvent, viewer);
		}

		/// <inheritdoc />
		public override void DispatchKeyUp(KeyEventArgs keyEvent) {
			base.DispatchKeyUp(keyEvent);
			domain.KeyUp(keyEvent, viewer);
		}

		/// <inheritdoc />
		public override void DispatchMouseDown(HandledMouseEventArgs mouseEvent) {
			base.DispatchMouseDown(mouseEvent);
			domain.MouseDown(mouseEvent, viewer);
		}

		/// <inheritdoc />
		public override void DispatchMouseUp(HandledMouseEventArgs mouseEvent) {
			base.DispatchMouseUp(mouseEvent);
			domain.MouseUp(mouseEvent, viewer);
		}

		/// <inheritdoc />
		public override void DispatchMouseDoubleClicked(HandledMouseEventArgs mouseEvent) {
			base.DispatchMouseDoubleClicked(mouseEvent);
			domain.MouseDoubleClick(mouseEvent, viewer);
		}

		/// <inheritdoc />
		public override void DispatchMouseWheel(MouseEventArgs mouseEvent) {
			base.DispatchMouseWheel(mouseEvent);
			domain.MouseWheel(mouseEvent, viewer);
		}

		/// <summary>
		/// A move with a button held goes to the tool as a drag (the tool cannot mark it, so it
		/// counts as handled when a tool is active); other moves go as moves.
		/// </summary>
		public override void DispatchMouseMove(HandledMouseEventArgs mouseEvent) {
			base.DispatchMouseMove(mouseEvent);
			if (mouseEvent.Button != MouseButtons.None) {
				domain.MouseDrag(mouseEvent, viewer);
				mouseEvent.Handled = domain.ActiveTool != null;
			} else {
				domain.MouseMove(mouseEvent, viewer);
			}
		}

		/// <inheritdoc />
		public override void DispatchMouseHover(EventArgs eventArgs) {
			base.DispatchMouseHover(eventArgs);
			domain.MouseHover(eventArgs, viewer);
		}

		/// <inheritdoc />
		public override void DispatchMouseEntered(EventArgs eventArgs) {
			base.DispatchMouseEntered(eventArgs);
			domain.ViewerEntered(eventArgs, viewer);
		}

		/// <inheritdoc />
		public override void DispatchMouseExited(EventArgs eventArgs) {
			base.DispatchMouseExited(eventArgs);
			domain.ViewerExited(eventArgs, viewer);
		}
	}
}
