/*
 * Adds an AreaSelectionEditPolicy under the "Selection Feedback" key to the edit policies that
 * area edit parts inherit.
 */
using Fenvero.RoSyVision.Etka.Controller.EditPolicies;
using Fenvero.RoSyVision.Etka.Editor;

namespace Fenvero.RoSyVision.Etka.Controller
{
	/// <summary>
	/// Arealmarkierung setzen/entfernen
	/// </summary>
	public class AreaEditPart : SelectableGeometryElementEditPart
	{
				
		/// <summary>
		/// EditPolicy definieren.
		/// </summary>
		protected override void CreateEditPolicies()
		{
			base.CreateEditPolicies();
			// Runs after the base call, so the inherited policies are installed first.
			InstallEditPolicy("Selection Feedback", new AreaSelectionEditPolicy());
		}	
	}
}
