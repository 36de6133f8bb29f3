/*
 * Overlays a recolored, clipped copy of the root image on the host while feedback for a "set
 * color" request is shown. The host model's bounds are used to find the first image element in the
 * document beneath it. That element's figure becomes the feedback layer; if it has none, a named
 * layer is used, and after that the base layer. Each show builds a new ImageFigure from the
 * request's color map and first removes any figure already shown; erase removes the figure again.
 * The layer is looked up once and cached for the life of the policy.
 */
using System.Drawing;
using System.Reflection;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Etka.Controller.Requests;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Elements;
using Fenvero.RoSyVision.View.Figures;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	/// <summary>
	/// The edit part the selected color. Changes the color just like
	/// a <see cref="ComponentSelectionEditPolicy"/>, but doesn't
	/// remove the color when the item is no longer selected. The only
	/// way to remove a color once it is set is by setting the color
	/// to null.
	/// </summary>
	public class ComponentOverlayEditPolicy : GraphicalEditPolicy
	{
		// Use for logging
		private static readonly ILog log = LogManager.GetLogger(
			MethodBase.GetCurrentMethod().DeclaringType);

		public ComponentOverlayEditPolicy()
		{ }

		#region SelectionEditPolicy Overrides


		protected override IFigure FeedbackLayer
		{
			get
			{
				// The layer is looked up only on first access. Later changes to the document are
				// not seen, because the cached layer is returned from then on.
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
							feedbackLayer = GetLayer("Scalable Layers");
						}
					}
					if (feedbackLayer == null)
					{
						feedbackLayer = base.FeedbackLayer;
					}
				}
				return feedbackLayer;
			}
		}
		#endregion
		// The layer that gets the selection feedback figure
		private IFigure feedbackLayer;

		#region Getting DrawingElement Model


		protected IElement FindRootImageElement()
		{
			IGeometricElement hostModel = Host.Model as IGeometricElement;
			if (hostModel == null)
			{
				return null;
			}

			// Returns the first image element among the elements the document reports inside the
			// host's bounds. A host model that is not an IGeometricElement yields null.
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

		protected virtual ImageFigure CreateImageFigure(string colorMap)
		{
			ClippedMrciImageElement imageElement = new ClippedMrciImageElement();

			Element mrciImage = (Element)FindRootImageElement();
			// Without a root image, the clipped element gets no image identity or document, but
			// clipping, inflation and the color map are still set.
			if (mrciImage != null)
			{
				imageElement.Isn = mrciImage.Isn;
				imageElement.Document = mrciImage.Document;
				imageElement.RootElement = mrciImage as MrciImageElement;
			}

			imageElement.ClipElement = (IElement)Host.Model;
			imageElement.InflateSize = EtkaSettings.Default.ComponentSelection_InflateSize;
			imageElement.ColorMapFile = colorMap;

			ImageFigure figure = new ImageFigure
			{
				ImageElement = imageElement
			};

			// The figure covers the host bounds grown by the inflate size on every side. For
			// example, bounds (10, 20, 100, 50) with an inflate size of 4 become (6, 16, 108, 58).
			RectangleF bounds = HostFigure.Bounds;
			float inflateSize = (float)imageElement.InflateSize;
			bounds.Inflate(inflateSize, inflateSize);
			figure.Bounds = bounds;

			return figure;
		}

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
			// A second show replaces the figure instead of stacking a new one: the earlier figure
			// is removed through the erase path before a new one is built.
			if (isFeedbackShown)
			{
				EraseTargetFeedback(request);
			}

			SetColorRequest colorRequest = request as SetColorRequest;
			feedbackFigure = CreateImageFigure(colorRequest.ColorMap);
			AddFeedback(feedbackFigure);
			isFeedbackShown = true;
		}

		private IFigure feedbackFigure;
		
		// Keeps track of whether the feedback is already shown
		private bool isFeedbackShown;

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

			if (feedbackFigure != null)
			{
				RemoveFeedback(feedbackFigure);
			}
			isFeedbackShown = false;
		}
		#endregion
	}
}
