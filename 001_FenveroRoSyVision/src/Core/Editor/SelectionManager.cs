using System;
using System.Collections;
using System.Collections.Generic;
using Fenvero.RoSyVision.Core.Controller;

namespace Fenvero.RoSyVision.Core.Editor {
	/// <summary>
	/// The selection of a viewer: an ordered list of edit parts. Each selected part gets
	/// <see cref="EditPartSelectionState.Selected"/>, the primary one
	/// <see cref="EditPartSelectionState.SelectedPrimary"/>; a deselected part gets
	/// <see cref="EditPartSelectionState.None"/>.
	/// </summary>
	public class SelectionManager : IEditPartSelectionProvider {
		readonly IEditPartViewer viewer;
		readonly List<IEditPart> selection = new List<IEditPart>();
		IEditPart primary;
		IEditPart focus;

		/// <inheritdoc />
		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

		/// <summary>
		/// Creates the selection of the given viewer.
		/// </summary>
		public SelectionManager(IEditPartViewer viewer) {
			this.viewer = viewer;
		}

		/// <inheritdoc />
		public virtual IList<IEditPart> SelectedEditParts {
			get { return selection.AsReadOnly(); }
		}

		/// <inheritdoc />
		public virtual IEditPart Focus {
			get { return focus; }
			set {
				if (focus == value) {
					return;
				}
				if (focus != null) {
					focus.HasFocus = false;
				}
				focus = value;
				if (focus != null) {
					focus.HasFocus = true;
				}
			}
		}

		/// <summary>
		/// Gets the selected parts, or replaces the selection by the parts of a structured
		/// selection (the last one becomes primary).
		/// </summary>
		public virtual ISelection Selection {
			get { return new EditPartSelection(new List<IEditPart>(selection)); }
			set {
				DeselectAll();
				IEnumerable<IEditPart> parts = value as IEnumerable<IEditPart>;
				if (parts != null) {
					foreach (IEditPart part in parts) {
						AppendSelection(part);
					}
				}
			}
		}

		/// <summary>
		/// Makes the part the only selected one; null clears the selection.
		/// </summary>
		public virtual void Select(IEditPart editpart) {
			if (editpart == null) {
				DeselectAll();
				return;
			}
			if (selection.Count == 1 && selection[0] == editpart) {
				return;
			}
			DeselectAll();
			AppendSelection(editpart);
		}

		/// <summary>
		/// Appends the part as the new primary selection.
		/// </summary>
		public virtual void AppendSelection(IEditPart editpart) {
			AppendSelection(editpart, true);
		}

		/// <summary>
		/// Appends the part. As primary it moves to the end and the previous primary drops to
		/// Selected; otherwise it is added as Selected, and a part that is already selected keeps
		/// its state. Null changes nothing.
		/// </summary>
		public virtual void AppendSelection(IEditPart editpart, bool isPrimarySelection) {
			if (editpart == null) {
				return;
			}
			if (!isPrimarySelection) {
				if (selection.Contains(editpart)) {
					return;
				}
				selection.Add(editpart);
				editpart.SelectionState = EditPartSelectionState.Selected;
				FireSelectionChanged();
				return;
			}
			if (primary == editpart) {
				return;
			}
			IEditPart oldPrimary = primary;
			selection.Remove(editpart);
			selection.Add(editpart);
			primary = editpart;
			if (oldPrimary != null && oldPrimary != editpart) {
				oldPrimary.SelectionState = EditPartSelectionState.Selected;
			}
			editpart.SelectionState = EditPartSelectionState.SelectedPrimary;
			FireSelectionChanged();
		}

		/// <summary>
		/// Removes the part from the selection; if it was primary, the last remaining part becomes
		/// primary.
		/// </summary>
		public virtual void Deselect(IEditPart editpart) {
			if (!selection.Remove(editpart)) {
				return;
			}
			editpart.SelectionState = EditPartSelectionState.None;
			if (primary == editpart) {
				primary = selection.Count > 0 ? selection[selection.Count - 1] : null;
				if (primary != null) {
					primary.SelectionState = EditPartSelectionState.SelectedPrimary;
				}
			}
			FireSelectionChanged();
		}

		/// <summary>
		/// Clears the selection and the focus.
		/// </summary>
		public virtual void DeselectAll() {
			Focus = null;
			// The list is emptied first, so parts reacting to their new state see the final
			// selection.
			List<IEditPart> old = new List<IEditPart>(selection);
			selection.Clear();
			primary = null;
			foreach (IEditPart part in old) {
				part.SelectionState = EditPartSelectionState.None;
			}
			if (old.Count > 0) {
				FireSelectionChanged();
			}
		}

		/// <summary>
		/// Raises <see cref="SelectionChanged"/> with the current selection.
		/// </summary>
		protected virtual void FireSelectionChanged() {
			if (SelectionChanged != null) {
				SelectionChanged(this, new SelectionChangedEventArgs(Selection));
			}
		}

		/// <summary>
		/// A fixed list of selected parts.
		/// </summary>
		class EditPartSelection : IStructuredSelection<IEditPart> {
			readonly IList<IEditPart> parts;

			public EditPartSelection(IList<IEditPart> parts) {
				this.parts = parts;
			}

			public bool IsEmpty { get { return parts.Count == 0; } }
			public IEditPart FirstElement { get { return IsEmpty ? null : parts[0]; } }
			public int Count { get { return parts.Count; } }
			public IEditPart[] ToArray() { return new List<IEditPart>(parts).ToArray(); }
			public IList<IEditPart> ToList() { return new List<IEditPart>(parts); }
			public IEnumerator<IEditPart> GetEnumerator() { return parts.GetEnumerator(); }
			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}
	}
}
