/*
 * Builds hover feedback that shows a clipped copy of the root image under the host, enlarged
 * inside a scaling pane. The clipped element takes the image identity and document of the first
 * image element found in the host's bounds, and it is clipped to the host model.
 */
using System.Drawing;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Layers;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Elements;
using Fenvero.RoSyVision.View.Figures;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	internal class PopoutHighlightEditPolicy : BaseHighlightEditPolicy
	{

		/// <summary>
		/// Create the figure to be overlaid on the root image.
		/// </summary>
		protected override IFigure CreateFeedbackFigure()
		{
			ClippedMrciImageElement imageElement = new ClippedMrciImageElement();

			Element mrciImage = (Element) FindRootImageElement();
			if (mrciImage != null)
			{
				imageElement.Isn = mrciImage.Isn;
				imageElement.Document = mrciImage.Document;
			}

			imageElement.ClipElement = (IElement) Host.Model;
			imageElement.InflateSize = EtkaSettings.Default.ComponentSelection_InflateSize;

			ImageFigure figure = new ImageFigure();
			figure.ImageElement = imageElement;

			// The image figure spans the host bounds grown by the inflate size on each side. The
			// pane, with Scale set to 1.5, is given those same bounds.
			RectangleF bounds = HostFigure.Bounds;
			float inflateSize = (float)imageElement.InflateSize;
			bounds.Inflate(inflateSize, inflateSize);
			figure.Bounds = bounds;

			ScalableLayeredPane scaledFigure = new ScalableLayeredPane()
			{
				Scale = 1.5
			};
			scaledFigure.Add(figure);
			scaledFigure.Bounds = figure.Bounds;
			return scaledFigure;
		}

	}
}
