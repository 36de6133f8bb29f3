using Fenvero.RoSyVision.Core.Controller;

namespace Fenvero.RoSyVision.Core.Editor.Tools
{
    /// <summary>
    /// SingleSelectionTracker disables multiple selection.
    /// </summary>
    public class SingleSelectionTracker : SelectEditPartTracker
    {
        /// <summary>
        /// Constructor for owning editpart.
        /// </summary>
        /// <param name="owner">the supporting editpart</param>
        public SingleSelectionTracker(IEditPart owner) : base(owner)
        {
        }

        /// <summary>
        /// Overrides the simple selection performing functionality to ensure only the source
        /// editpart is selected.
        /// </summary>
        protected override void PerformSelection()
        {
            if (this.HasSelectionOccurred)
            {
                return;
            }

            // Shares the one-shot flag with the base class, so a press and its release select only
            // once.
            this.HasSelectionOccurred = true;

            // Always a simple selection of the editpart, regardless of modifier keys.
            this.CurrentViewer.SelectionProvider.Select(this.SourceEditPart);
        }
    }
}
