/*
 * Installs five extra policies on component edit parts after the inherited ones and keeps the
 * SelectableEditPolicy in a field, so IsSelectable can ask that policy whether the part may be
 * selected.
 */
using Fenvero.RoSyVision.Etka.Controller.EditPolicies;
using Fenvero.RoSyVision.Vellelix.Model.Elements;

namespace Fenvero.RoSyVision.Etka.Controller
{
	/// <summary>
	/// Bauteilmarkierung setzen/entfernen.
	/// </summary>
	public class ComponentEditPart : GeometricElementEditPart
	{
		private SelectableEditPolicy selectableEditPolicy;
		
		/// <summary>
		/// EditPolicy definieren.
		/// </summary>
		protected override void CreateEditPolicies()
		{
			base.CreateEditPolicies();
			InstallEditPolicy("Selection Feedback", new ComponentSelectionEditPolicy());
			InstallEditPolicy("ToolTip", new QueryToolTipEditPolicy());
			InstallEditPolicy("Highlight", new BorderHighlightEditPolicy());
			InstallEditPolicy("Selectable", selectableEditPolicy=new SelectableEditPolicy());
			InstallEditPolicy("ChangeColor", new ComponentOverlayEditPolicy());
		}
	
		/// <summary>
		/// Editpart ist selektierbar?
		/// </summary>
		public override bool IsSelectable
		{
			get {
				// Before CreateEditPolicies has run, the field is still null and the part counts
				// as selectable.
				if (selectableEditPolicy==null)
					return true;
				return selectableEditPolicy.IsSelectable;
			}
		}
	}
}
