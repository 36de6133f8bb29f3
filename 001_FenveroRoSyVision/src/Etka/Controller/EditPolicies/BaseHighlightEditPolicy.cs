using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Etka.Controller.Requests;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Elements;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	/// <summary>
	/// The BaseHighlightEditPolicy is extended by components that
	/// require a highlight/hover or selection edit policy.
	/// 
	/// The host reports mouse events whether or not the host is
	/// selected.
	/// </summary>
	public abstract class BaseHighlightEditPolicy : AbstractHighlightEditPolicy
	{
		/// <summary>
		/// Gets the layer that 
		/// the selection feedback figure will be added to. 
		/// This provides an overlay over the diagram.
		/// </summary>
		protected override IFigure FeedbackLayer
		{
			// Feedback goes onto the root image's figure when one can be found, so the overlay
			// lines up with the drawing it highlights.
			get { return SelectionFeedbackLayer; }
		}

		#region Getting DrawingElement Model


		/// <summary>
		/// Returns the first MrciImageElement whose area overlaps the host's bounds, or null when
		/// the host model is not geometric or nothing overlaps.
		/// </summary>
		protected IElement FindRootImageElement()
		{
			IGeometricElement hostModel = Host.Model as IGeometricElement;
			if (hostModel == null)
			{
				return null;
			}

			foreach (IElement element in hostModel.Document.GetElements(hostModel.Bounds))
			{
				if (element is MrciImageElement)
				{
					return element;
				}
			}
			return null;
		}
		#endregion

		// The layer that gets the selection feedback figure
		private IFigure feedbackLayer;

		/// <summary>
		/// Gets the layer that 
		/// the selection feedback figure will be added to. 
		/// This provides an overlay over the diagram.
		/// </summary>
		protected IFigure SelectionFeedbackLayer
		{
			get
			{
				// The layer is resolved once and cached; later changes to the registry or the
				// document are not picked up.
				if (feedbackLayer == null)
				{
					IElement model = FindRootImageElement();
					if (model != null)
					{
						IEditPart part;
						Host.Viewer.EditPartRegistry.TryGetValue(model, out part);
						IGraphicalEditPart graphPart = part as IGraphicalEditPart;
						if (graphPart != null)
						{
							feedbackLayer = graphPart.Figure;
						}
						if (feedbackLayer == null)
						{
							graphPart = Host.Parent as IGraphicalEditPart;
							// The root image has no graphical edit part, so the scaled feedback
							// layer is used instead.
							feedbackLayer = GetLayer("Scaled Feedback Layer");
						}
					}
					if (feedbackLayer == null)
					{
						// Falls back to the base layer when there is no root image or no layer was
						// found, so callers never get null from here.
						feedbackLayer = base.FeedbackLayer;
					}
				}
				return feedbackLayer;
			}
		}

		#region Editpart Overrides


		public override void ShowTargetFeedback(IRequest request)
		{
			// Requests passed on from a dependent policy arrive wrapped; unwrapping lets the base
			// class see the real request type.
			InformDependentRequest dependentRequest = request as InformDependentRequest;
			if (dependentRequest != null)
			{
				request = dependentRequest.OriginalRequest;
			}

			base.ShowTargetFeedback(request);
		}

		public override void EraseTargetFeedback(IRequest request)
		{
			InformDependentRequest dependentRequest = request as InformDependentRequest;
			if (dependentRequest != null)
			{
				request = dependentRequest.OriginalRequest;
			}

			base.EraseTargetFeedback(request);
		}


		#endregion
	}
}
