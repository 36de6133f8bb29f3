using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.View.Figures;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	/// <summary>
	/// This edit policy requests a border-line hightlight/hover
	/// feedback from the host.
	/// 
	/// The host reports mouse events whether or not the host is
	/// selected.
	/// </summary>
	public class BorderHighlightEditPolicy : BaseHighlightEditPolicy
	{
		/// <summary>
		/// Create the figure to be overlaid on the root image.
		/// </summary>
		protected override IFigure CreateFeedbackFigure()
		{
			// Outlines the host's polygon approximation without fill, using the configured
			// highlight colour and width. The element is null when the model is not an
			// IMultiplePolygonApproximation.
			return new PolygonApproximationFigure()
			{
				Element = Host.Model as IMultiplePolygonApproximation,
				ForegroundColor = EtkaSettings.Default.Highlight_Color,
				Fill = false,
				LineWidth = EtkaSettings.Default.Highlight_LineWidth
			};
		}
	}
}
