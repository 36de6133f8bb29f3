/*
 * Gives the host two kinds of image-overlay feedback on the root image beneath it. A hover figure
 * is added while the target feedback of a "selection" request is shown, and a selection figure is
 * placed on the feedback layer while the host is selected. Both are clipped images of the root
 * image, built lazily from a color map (the property value, or else a settings default) and cached
 * until that color map changes. "set selection color" and "set hover color" requests swap the
 * maps. Showing the selection first erases hover feedback, and hover feedback is skipped while the
 * host is selected.
 */
using System.Drawing;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Layers;
using Fenvero.RoSyVision.Etka.Controller.Requests;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Elements;
using Fenvero.RoSyVision.View.Figures;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	/// <summary>
	/// This edit policy requests both a border hightlight/hover 
	/// and graphical selection feedback from the host.
	/// 
	/// The host reports non-mouse and mouse events if selected.
	/// 
	/// The host reports only non-mouse events if not selected.
	/// </summary>
	public class ComponentSelectionEditPolicy : SelectionEditPolicy
	{
		//
		// Fields
		//

		private IFigure selectionFigure;

		/// <summary>
		/// Built on first read and kept until SelectionColorMap changes, so the same figure is
		/// added and removed on each selection.
		/// </summary>
		protected IFigure SelectionFigure
		{
			get
			{
				if (selectionFigure == null)
				{
					SelectionFigure = CreateSelectionFigure();
				}
				return selectionFigure;
			}
			set
			{
				selectionFigure = value;
			}
		}

		// The layer that gets the selection feedback figure
		private IFigure feedbackLayer;

		// The feedback figure for user hover
		private IFigure feedbackFigure;

		protected IFigure FeedbackFigure
		{
			get
			{
				if (feedbackFigure == null)
				{
					feedbackFigure = CreateFeedbackFigure();
				}
				return feedbackFigure;
			}
		}

		// Keeps track of whether the feedback is already shown
		private bool isFeedbackShown;

		/// <summary>
		/// A changed map hides any shown selection before the cached figure is dropped, because
		/// HideSelection can only remove a figure it still references. Setting an equal value
		/// changes nothing.
		/// </summary>
		public string SelectionColorMap
		{
			get { return selectionColorMap ?? EtkaSettings.Default.Selection_ColorMap; }
			set
			{
				if (selectionColorMap == value) return;
				selectionColorMap = value;

				HideSelection();
				selectionFigure = null;
			}
		}

		// The selection color mapping file
		private string selectionColorMap;

		/// <summary>
		/// Same pattern for hover: the shown hover figure is erased first, then dropped so that the
		/// next read rebuilds it with the new map.
		/// </summary>
		public string HoverColorMap
		{
			get { return hoverColorMap ?? EtkaSettings.Default.Hover_ColorMap; }
			set
			{
				if (hoverColorMap == value) return;
				hoverColorMap = value;

				EraseTargetFeedback();
				feedbackFigure = null;
			}
		}

		// The hover color mapping file
		private string hoverColorMap;

		#region SelectionEditPolicy Overrides


		protected override IFigure FeedbackLayer
		{
			get { return SelectionFeedbackLayer; }
		}

		/// <summary>
		/// Get the layer that is then overlaid by the selection feedback figure.
		/// </summary>
		protected IFigure SelectionFeedbackLayer
		{
			get
			{
				// The root image's figure is preferred as the layer, then the layer named "Scaled
				// Feedback Layer", then the base feedback layer. The result is cached on first
				// access.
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
							feedbackLayer = GetLayer("Scaled Feedback Layer");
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

		#region Getting DrawingElement Model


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


		protected virtual ImageFigure CreateImageFigure(string colorMap)
		{
			ClippedMrciImageElement imageElement = new ClippedMrciImageElement();

			// The explicit cast to Element throws if the image element found is not an Element. A
			// null result only skips copying the image identity and document.
			Element mrciImage = (Element) FindRootImageElement();
			if (mrciImage != null)
			{
				imageElement.Isn = mrciImage.Isn;
				imageElement.Document = mrciImage.Document;
				imageElement.RootElement = mrciImage as MrciImageElement;
			}

			imageElement.ClipElement = (IElement) Host.Model;
			imageElement.InflateSize = EtkaSettings.Default.ComponentSelection_InflateSize;
			imageElement.ColorMapFile = colorMap;

			ImageFigure figure = new ImageFigure
			{
				ImageElement = imageElement
			};

			// For example, host bounds (0, 0, 40, 20) with an inflate size of 3 give figure bounds
			// (-3, -3, 46, 26).
			RectangleF bounds = HostFigure.Bounds;
			float inflateSize = (float)imageElement.InflateSize;
			bounds.Inflate(inflateSize, inflateSize);
			figure.Bounds = bounds;

			return figure;
		}

		protected virtual IFigure CreateSelectionFigure()
		{
			return CreateImageFigure(SelectionColorMap);
		}

		protected virtual IFigure CreateFeedbackFigure()
		{
			return CreateImageFigure(HoverColorMap);
		}

		protected IFigure CreateBorderFigure()
		{
			return new PolygonApproximationFigure()
			{
				Element = Host.Model as IMultiplePolygonApproximation,
				ForegroundColor = EtkaSettings.Default.Hover_Color,
				Fill = false,
				LineWidth = EtkaSettings.Default.Hover_LineWidth
			};
		}
		
		/// <summary>
		/// Create the figure that represents the selected image.
		/// </summary>
		/// <returns>A figure that is a scaled from the selected image.</returns>
		protected IFigure CreateScaledFigure()
		{
			ScalableLayeredPane scaledFigure = new ScalableLayeredPane()
			{
				Scale = 1.5
			};
			// Reading SelectionFigure here may create it; the pane then takes that figure's
			// bounds.
			scaledFigure.Add(SelectionFigure);
			scaledFigure.Bounds = SelectionFigure.Bounds;
			return scaledFigure;
		}

		#region ComponentSelectionEditPolicy Overrides

		/// <summary>
		/// Override for graphical selection feedback.
		/// </summary>
		protected override void ShowSelection()
		{
			EraseTargetFeedback();

			IFigure selectionFigure = SelectionFigure;
			SelectionFeedbackLayer.Add(selectionFigure);
		}
		/// <summary>
		/// Override for graphical selection feedback.
		/// </summary>
		protected override void HideSelection()
		{
			// There is nothing to remove if the figure was never built or is not attached to a
			// parent, such as after an earlier hide.
			if (selectionFigure == null || selectionFigure.Parent == null)
			{
				return;
			}

			SelectionFeedbackLayer.Remove(selectionFigure);
		}
		#endregion

		#region EditPart Overrides


		public override void ShowTargetFeedback(IRequest request)
		{
			InformDependentRequest dependentRequest = request as InformDependentRequest;
			if (dependentRequest != null)
			{
				request = dependentRequest.OriginalRequest;
			}

			if ("set selection color".Equals(request.Type))
			{
				SetSelectionColorRequest changeColorRequest = request as SetSelectionColorRequest;
				if (changeColorRequest != null)
				{
					// Setting the map hides the current selection and drops its figure. If hover
					// feedback is up, the hover figure is added again; otherwise a selected host
					// gets a selection figure rebuilt with the new map.
					SelectionColorMap = changeColorRequest.ColorMap;

					if (isFeedbackShown)
					{
						AddFeedback(FeedbackFigure);
					}
					else if (SelectionState != EditPartSelectionState.None)
					{
						ShowSelection();
					}
					return;
				}
			}
			else if ("set hover color".Equals(request.Type))
			{
				SetHoverColorRequest changeColorRequest = request as SetHoverColorRequest;
				if (changeColorRequest != null)
				{
					HoverColorMap = changeColorRequest.ColorMap;
					return;
				}
			}

			if (!"selection".Equals(request.Type))
			{
				return;
			}

			// Hover feedback is skipped while it is already shown or while the host is selected,
			// so it is not stacked twice and does not appear over a selected host.
			if (isFeedbackShown || SelectionState != EditPartSelectionState.None)
			{
				return;
			}

			IFigure feedbackFigure = FeedbackFigure;
			AddFeedback(feedbackFigure);
			isFeedbackShown = true;
		}

		public override void EraseTargetFeedback(IRequest request)
		{
			InformDependentRequest dependentRequest = request as InformDependentRequest;
			if (dependentRequest != null)
			{
				request = dependentRequest.OriginalRequest;
			}

			// Only "selection" requests end hover feedback here; color-map requests have no erase
			// step.
			if (!"selection".Equals(request.Type))
			{
				return;
			}

			EraseTargetFeedback();
		}

		protected void EraseTargetFeedback()
		{
			// Only the flag decides whether anything is removed. The figure stays cached for the
			// next hover.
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
