namespace Fenvero.RoSyVision.Core.Controller.EditPolicies {
    using System.Collections.Generic;
    using Editor;
    using Fenvero.RoSyVision.Model.Core;
    using Fenvero.Util;

    /// <summary>
    ///   This edit policy selects depedent elements when the <see cref="IEditPart"/> enters
    ///   the <see cref="EditPartSelectionState.SelectedPrimary"/> state.
    /// </summary>
    /// <remarks>
    ///   <para>If the edit part does not represent a document element, no actions are
    ///   performed when selected.</para>
    /// </remarks>
    public class DependentSelectionEditPolicy : SelectionEditPolicy {

        /// <summary>
        /// Sets the primary edit part. Dependent elements are selected when the state is
        /// first set to primary selected.
        /// </summary>
        protected override EditPartSelectionState SelectionState {
            get {
                return base.SelectionState;
            }
            set {
                // Read before the base setter runs, because the base setter may call
                // ShowPrimarySelection and change the state it reports.
                EditPartSelectionState oldState = SelectionState;
                base.SelectionState = value;

                // Dependents are selected only on the change into primary, not when primary is set
                // again.
                if (oldState != SelectionState &&
                    SelectionState == EditPartSelectionState.SelectedPrimary) {

                    SelectDependentElements();
                }
            }
        }

        /// <summary>
        ///   The current edit part viewer.
        /// </summary>
        protected IEditPartViewer Viewer {
            get {
                return Host.Viewer;
            }
        }


        /// <summary>
        ///   Called when the edit policy enters the primary state, this implmentation
        ///   cycles through the host model's dependent elements and adds their edit parts
        ///   to the current selection.
        /// </summary>
        protected virtual void SelectDependentElements() {
            IElement element = Host.Model as IElement;
            // Models that are not document elements have no dependents, so nothing is selected or
            // revealed.
            if (element == null) {
                return;
            }

            // The document may return the element itself or null entries; both are skipped below.
            IList<IElement> dependents = element.Document.GetDependentElements(CollectionsUtil.SingletonList<IElement>(element));

            // The host always comes first, so it is revealed together with its dependents.
            IList<IEditPart> revealSet = new List<IEditPart>(dependents.Count + 1);
            revealSet.Add(Host);

            foreach (IElement dependent in dependents) {
                if (dependent != null && dependent != element) {
                    IEditPart editPart = null;
                    // Dependents without a registered edit part are not shown in this viewer and
                    // are skipped.
                    Viewer.EditPartRegistry.TryGetValue(dependent, out editPart);
                    if (editPart != null) {
                        // Appends to the selection so the primary selection is kept.
                        Viewer.SelectionProvider.AppendSelection(editPart, false);
                        revealSet.Add(editPart);
                    }
                }
            }

            RevealEditParts(revealSet);
        }

        /// <summary>
        ///   Performs any actions required to expose the provided list of edit parts in the
        ///   current editor.
        /// </summary>
        /// <param name="editParts"></param>
        protected virtual void RevealEditParts(IList<IEditPart> editParts) {
            Viewer.Reveal(editParts);
        }
    }
}
