using System.Reflection;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Editor.Tools;

namespace Fenvero.RoSyVision.Etka.Editor.Tools
{
	/// <summary>
	/// Selektion/Deselektion bei Doppelclick einer 
	/// über den Doppelclick hinaus festgehalten werden kann
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=false)]
	public class EtkaSelectionTool : PanningZoomTool
	{
		private bool selectionPerformed;
		
		/// <summary>
		/// Tool zurücksetzen
		/// </summary>
		protected override void Reset()
		{
			base.Reset();
			// Each new gesture starts with no selection done.
			selectionPerformed=false;
		}
		
		/// <summary>
		/// ButtonClick verpacken
		/// </summary>
		/// <param name="button">gedrückte Taste</param>
		/// <returns>Maustastenhandling übernommen?</returns>
		protected override bool OnButtonDown(MouseButtons button)
		{
			// Only a left press that moves the tool from its initial state into select or pan
			// clears the marker.
			if (button==MouseButtons.Left && PanManager!=null && StateTransition(AbstractTool.StateInitial, PanningZoomTool.SelectOrPan))
				selectionPerformed=false;
			return base.OnButtonDown(button);
		}
		
		/// <summary>
		/// DoubleClick verpacken
		/// </summary>
		/// <param name="button">gedrückte Taste</param>
		/// <returns>Maustastenhandling übernommen?</returns>
		protected override bool OnDoubleClick(MouseButtons button)
		{
			// Marks the selection as done so the double click's own PerformSelection cannot undo
			// the toggle from the first click.
			if (button==MouseButtons.Left)
				selectionPerformed=true;
			return base.OnDoubleClick(button);
		}
		
		/// <summary>
		/// Anzeigen ohne sich per Doppelklick wegnehmen zu lassen.
		/// Etka-Funktion
		/// </summary>
		protected override void PerformSelection()
		{
			// Etka kann von einer Selektion nicht zurücklaufen
			if (selectionPerformed)
				return; // Bereits selektiert
			
			if (TargetEditPart!=null)
			{
				// Toggles the target within the selection instead of replacing the selection.
				if (CurrentViewer.SelectionProvider.SelectedEditParts.Contains(TargetEditPart))
					CurrentViewer.SelectionProvider.Deselect(TargetEditPart);
				else
					CurrentViewer.SelectionProvider.AppendSelection(TargetEditPart);
			}
			// Set even with no target, so at most one toggle happens per gesture.
			selectionPerformed=true;
		}		
	}
}
