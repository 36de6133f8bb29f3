using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Editor;

namespace Fenvero.RoSyVision.Etka.Editor
{
	/// <summary>
	/// Selektionsmanager, der die Selektion festhalten kann.
	/// </summary>
	public class EtkaSelectionManager : SelectionManager
	{
		private bool fixSelection;
		
		/// <summary>
		/// Initialisiere eine neue Instanz von <see cref="EtkaSelectionManager"/>
		/// </summary>
		/// <param name="editPartViewer">Zugehöriger Viewer</param>
		public EtkaSelectionManager(IEditPartViewer editPartViewer) : base(editPartViewer)
		{}
		
		/// <summary>
		/// Erfrage/Setze fixSelection, bei gesetzem Flag
		/// werden (de)selektierte Elemente in der Selektion gehalten/entfernt.
		/// </summary>
		public bool FixSelection {
			get { return this.fixSelection; }
			set { this.fixSelection=value; }
		}
		
		/// <summary>
		/// Setze den FixSelection-Flag und füge editpart zur Selektion hinzu
		/// </summary>
		/// <param name="editpart">Selektionskandidat</param>
		public void AppendFixedSelection(IEditPart editpart)
		{
			// Sets the flag before appending so that later Select calls toggle rather than
			// replace.
			FixSelection=true;
			AppendSelection(editpart);
		}
		
		/// <summary>
		/// Selektiere Element
		/// </summary>
		/// <param name="editpart">zu selektierender Editpart</param>
		public override void Select(IEditPart editpart)
		{
			// De/selektiere nur, wenn der Flag gesetzt ist
			if (fixSelection)
			{
				// While fixed, selecting toggles membership, and a second selection of the same
				// part removes it.
				if (SelectedEditParts.Contains(editpart))
					Deselect(editpart);
				else
					AppendSelection(editpart);
			}else
				base.Select(editpart);
		}
		
		/// <summary>
		/// Deselektiere Editpart in der Auswahlliste
		/// </summary>
		/// <param name="editpart">zu demarkierender Editpart</param>
		public override void Deselect(IEditPart editpart)
		{
			base.Deselect(editpart);
			// Emptying the selection ends fixed mode, so the next Select acts normally again.
			if (SelectedEditParts.Count==0)
				//  Bei Deselektion und leerer Auswahl den Auswahlflag zurücksetzen
				fixSelection=false;
		}

		/// <summary>
		/// Deselektiere alle
		/// </summary>
		public override void DeselectAll()
		{
			// While fixed, a request to clear everything is ignored, so the fixed selection
			// survives clicks on empty space.
			if (!fixSelection)
				base.DeselectAll();
		}
	}
}
