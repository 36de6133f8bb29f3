/*
 * Temporarily recolors the host figure and makes it visible while a "set color" request is shown
 * as target feedback, and restores both when that feedback is erased. Requests wrapped in
 * InformDependentRequest are unwrapped first, so the policy reacts the same way whether a request
 * arrives directly or is relayed from another edit part. The fields keep the color and visibility
 * from before the change, so each show call must be paired with an erase call.
 */
using System.Drawing;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Etka.Controller.Requests;
using Fenvero.Util.Logging;
using System.Reflection;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	public class ChangeColorEditPolicy : GraphicalEditPolicy
	{
		// Use for logging
		private static readonly ILog log = LogManager.GetLogger(
			MethodBase.GetCurrentMethod().DeclaringType);

		private bool originalVisibility;
		private bool isFeedbackShown;
		private Color? originalColor;
		private bool isColorChanged;

		#region Editpart Overrides

		public override IEditPart GetTargetEditPart(IRequest request)
		{
			if ("set color".Equals(request.Type))
			{
				return Host;
			}
			else
			{
				return base.GetTargetEditPart(request);
			}
		}

		public override void ShowTargetFeedback(IRequest request)
		{
			InformDependentRequest dependentRequest = request as InformDependentRequest;
			if (dependentRequest != null)
			{
				request = dependentRequest.OriginalRequest;
			}

			if (!"set color".Equals(request.Type))
			{
				return;
			}
			// Repeated show calls are ignored until an erase, so the saved color and visibility
			// are not overwritten by the feedback values.
			if (isFeedbackShown)
			{
				return;
			}

			SetColorRequest colorRequest = request as SetColorRequest;
			ChangeColor(colorRequest.Color);

			EnableFeedback();

			isFeedbackShown = true;
		}

		public override void EraseTargetFeedback(IRequest request)
		{
			InformDependentRequest dependentRequest = request as InformDependentRequest;
			if (dependentRequest != null)
			{
				request = dependentRequest.OriginalRequest;
			}

			if (!"set color".Equals(request.Type))
			{
				return;
			}
			if (!isFeedbackShown)
			{
				return;
			}

			DisableFeedback();
			RevertColor();

			isFeedbackShown = false;
		}
		#endregion

		protected virtual void ChangeColor(Color? color)
		{
			// A null color leaves the figure and the saved state untouched, so RevertColor has
			// nothing to undo.
			if (color.HasValue)
			{
				originalColor = HostFigure.ForegroundColor;
				isColorChanged = true;
				HostFigure.ForegroundColor = color;
			}
		}
		protected virtual void RevertColor()
		{
			if (isColorChanged)
			{
				HostFigure.ForegroundColor = originalColor;
				originalColor = null;
				isColorChanged = false;
			}
		}

		protected void EnableFeedback()
		{
			originalVisibility = HostFigure.IsVisible;
			HostFigure.IsVisible = true;
		}
		protected void DisableFeedback()
		{
			HostFigure.IsVisible = originalVisibility;
		}
	}
}
