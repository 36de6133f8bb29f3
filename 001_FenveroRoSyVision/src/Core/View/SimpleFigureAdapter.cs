using System.Drawing;

namespace Fenvero.RoSyVision.Core.View
{
	/// <summary>
	/// Lets an ISimpleFigure sit among Figures. The adapter becomes its parent, so its inherited
	/// colours, font and repaint requests all go through the adapter.
	/// </summary>
	public class SimpleFigureAdapter : Figure
	{
		/// <summary>
		/// The SimpleFigure instance whose paint method is called when IFigure.Paint is dispatched.
		/// </summary>
		private ISimpleFigure simpleFigure;

		public SimpleFigureAdapter(ISimpleFigure simpleFigure)
		{
			SimpleFigure = simpleFigure;
		}

		/// <summary>
		/// The SimpleFigure instance whose paint method is called when IFigure.Paint is dispatched.
		/// </summary>
		public ISimpleFigure SimpleFigure
		{
			get { return simpleFigure; }
			set
			{
				// value must not be null, because its Parent is set straight away.
				simpleFigure = value;
				simpleFigure.Parent = this;
			}
		}

		/// <summary>
		/// Paints the SimpleFigure held by this adapter using the supplied graphics. The
		/// adapter will allow properties like Fill, BackgroundColorValue, ForegroundColorValue, etc.
		/// to be shared with the SimpleFigure held by this adapter.
		/// </summary>
		/// <param name="graphics">The graphics device to paint the SimpleFigure instance into.</param>
		protected override void PaintClientArea(Graphics graphics)
		{
			// The simple figure does all the work it needs in its Paint method
			SimpleFigure.Paint(graphics);
			
			// Paint other child Figures
			base.PaintClientArea(graphics);
		}
	}
}
