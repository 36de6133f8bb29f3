using System.Drawing;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Shapes;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	/// <summary>
	/// This edit policy requests a border-line hightlight/hover
	/// feedback from the host.
	/// 
	/// The host reports mouse events whether or not the host is
	/// selected.
	/// </summary>
	internal class RectangleHightlightEditPolicy : BaseHighlightEditPolicy
	{
		/// <summary>
		/// Create the figure to be overlaid on the root image.
		/// </summary>
		protected override IFigure CreateFeedbackFigure()
		{
			RectangleFigure figure = new RectangleFigure();
			RectangleF bounds = HostFigure.Bounds;
			// Draws a plain black one-pixel box around the host, enlarged by the same inflate size
			// as the image overlays.
			float inflateSize = EtkaSettings.Default.ComponentSelection_InflateSize;
			bounds.Inflate(inflateSize, inflateSize);
			figure.Bounds = bounds;

			figure.ForegroundColor = Color.Black;
			figure.Fill = false;
			figure.LineWidth = 1;

			return figure;
		}
	}
}
