namespace Fenvero.RoSyVision.Core.Controller.EditPolicies {
    using Controller.Requests;

    /// <summary>
    ///   An abstract implementation of <see cref="IEditPolicy"/> that responds 
    ///   to the <see cref="EditPartSelectionState">selection state</see> being changed
    ///   inside an <see cref="IEditPart">edit part</see>.
    /// </summary>
    public abstract class SelectionEditPolicy : GraphicalEditPolicy {

        private EditPartSelectionState state;
        private bool hasFocus;


        protected virtual EditPartSelectionState SelectionState {
            get {
                return state;
            }
            set {
                // Equal values return early, so Show/Hide hooks run only on a real change.
                if (state == value) {
                    return;
                }

                state = value;
                switch (state) {
                    case EditPartSelectionState.Selected:
                        ShowSelection();
                        break;
                    // Primary selection calls only ShowPrimarySelection; its default calls
                    // ShowSelection.
                    case EditPartSelectionState.SelectedPrimary:
                        ShowPrimarySelection();
                        break;
                    case EditPartSelectionState.None:
                    // Any value not handled above counts as deselected.
                    default:
                        HideSelection();
                        break;
                }
            }
        }

        protected virtual bool HasFocus {
            get {
                return hasFocus;
            }

            set {
                if (hasFocus == value) {
                    return;
                }

                hasFocus = value;
                if (hasFocus) {
                    ShowFocus();
                }
                else {
                    HideFocus();
                }
            }
        }


        public override void Activate() {
            base.Activate();
            // Subscribe first, then sync with the host's current state, so a policy activated on
            // an already selected part shows it.
            AddNotify();
            SelectionState = Host.SelectionState;
            HasFocus = Host.HasFocus;
        }

        public override void Deactivate() {
            // Unsubscribe first so host events cannot reshow the selection while it is being
            // cleared.
            RemoveNotify();
            SelectionState = EditPartSelectionState.None;
            HasFocus = false;

            base.Deactivate();
        }

        /// <summary>
        /// Installs <see cref="EditPartEventHandler"/>s on the host <see cref="EditPart"/>.
        /// </summary>
        protected virtual void AddNotify() {
            Host.SelectedStateChanged += OnSelectedStateChange;
        }

        /// <summary>
        /// Removes <see cref="EditPartEventHandler"/>s from the host <see cref="EditPart"/>.
        /// </summary>
        protected virtual void RemoveNotify() {
            Host.SelectedStateChanged -= OnSelectedStateChange;
        }

        /// <summary>
        ///   Called when the current edit part is indicated to have changed its preview
        ///   selection state. This implementation calls <see cref="SelectionState"/> and
        ///   <see cref="HasFocus"/> for the edit part specified.
        /// </summary>
        protected virtual void OnSelectedStateChange(IEditPart source) {
            SelectionState = source.SelectionState;
            HasFocus = source.HasFocus;
        }

        public override IEditPart GetTargetEditPart(IRequest request) {
            return "selection".Equals(request.Type) ? Host : null;
        }


        /// <summary>
        ///   Shows a selection.
        /// </summary>
        /// <remarks>
        ///   <para>Called when the state changes to Selected, and by default for SelectedPrimary.</para>
        /// </remarks>
        protected virtual void ShowSelection() {
        }

        /// <summary>
        ///   Shows a primary selection.  The default just calls show.
        /// </summary>
        protected virtual void ShowPrimarySelection() {
            ShowSelection();
        }

        /// <summary>
        /// Called when the state becomes None, including at deactivation.
        /// </summary>
        protected virtual void HideSelection() {
        }

        /// <summary>
        ///   Shows focus.
        /// </summary>
        protected virtual void ShowFocus() {
        }

        /// <summary>
        ///   Hides focus.
        /// </summary>
        protected virtual void HideFocus() {
        }
    }
}
