using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Layouts;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.WinForms.Model.Geometry;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.View.Figures
{
	/// <summary>
	/// A figure that paints the figures provided by a <see cref="IFigureProvider"/> and then its child figures.
	/// </summary>	
	public class FigureProviderContainer : Figure
	{
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #region Overrides of Figure
        #region Public Properties

        /// <summary>
        /// Gets or sets the figure provider.
        /// </summary>
        /// <value>The figure provider.</value>
        public virtual IFigureProvider FigureProvider
        {
            get;
            set;
        }
        #endregion Public Properties
        /// <summary>
    /// The figures are drawn before the children figures.
    /// </summary>
    /// <param name="graphics">The graphics to paint into.</param>
    protected override void PaintClientArea(Graphics graphics)
    {
      if (FigureProvider != null)
      {
        // Only the figures inside the current clip area are requested from the provider.
        IRectangle clipBounds = graphics.ClipBounds.ToIRectangle();
        IList<ISimpleFigure> figures = FigureProvider.GetFigures(clipBounds, this);
        try
        {
          foreach (ISimpleFigure figure in figures)
          {
            if (figure != null)
            {
              // Each figure is caught on its own, so one faulty figure is logged and the rest
              // still paint.
              try
              {
                figure.Paint(graphics);
              }
              catch (Exception ex)
              {
                if (log.IsErrorEnabled) log.Error("Error painting figure " + figure, ex);
              }
            }
          }
        }
        finally
        {
          // The provider may hand back a disposable list, and it is released even if the loop
          // throws.
          IDisposable disposableFigures = figures as IDisposable;
          if (disposableFigures != null)
          {
            disposableFigures.Dispose();
          }
        }
      }
      // Children are painted after the provider's figures, so they appear on top.
      base.PaintChildren(graphics);
    }

		#endregion
	}
}
