/*
 * Lets "selectable" requests switch the host between selectable and unselectable; the policy
 * starts with the host selectable. Showing the request's feedback makes the host selectable.
 * Erasing it makes the host unselectable, and deselects the host first if it is currently
 * selected, so an unselectable host does not stay in the selection.
 */
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Etka.Controller.Requests;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	public class SelectableEditPolicy : GraphicalEditPolicy
	{
		#region GraphicalEditPolicy Overrides


		public override IEditPart GetTargetEditPart(IRequest request)
		{
			if ("selectable".Equals(request.Type))
			{
				return Host;
			}
			else
			{
				// Unlike the other policies here, any other request type yields no target instead
				// of the base result.
				return null;
			}
		}

		public override void ShowTargetFeedback(IRequest request)
		{
			InformDependentRequest dependentRequest = request as InformDependentRequest;
			if (dependentRequest != null)
			{
				request = dependentRequest.OriginalRequest;
			}

			if (!"selectable".Equals(request.Type))
			{
				return;
			}
			if (IsSelectable)
			{
				return;
			}

			IsSelectable = true;
		}

		public override void EraseTargetFeedback(IRequest request)
		{
			InformDependentRequest dependentRequest = request as InformDependentRequest;
			if (dependentRequest != null)
			{
				request = dependentRequest.OriginalRequest;
			}

			if (!"selectable".Equals(request.Type))
			{
				return;
			}
			if (!IsSelectable)
			{
				return;
			}

			if (Host.IsSelected)
			{
				Host.Viewer.SelectionProvider.Deselect(Host);
			}

			IsSelectable = false;
		}
		#endregion

		private bool isSelectable = true;

		public bool IsSelectable
		{
			get { return isSelectable; }
			// Only the request handlers in this class change the flag.
			private set
			{
				isSelectable = value;
			}
		}
	}
}
