using System.Drawing;
using Fenvero.RoSyVision.Core.View.Layouts;
using System.Drawing.Drawing2D;
using Fenvero.RoSyVision.Model.Elements;

namespace Fenvero.RoSyVision.View.Figures
{
  /// <summary>
  /// Shows an image clipped to the polygon approximation.
  /// </summary>
  public class ClippedImageFigure : PolygonApproximationFigure
  {
    #region member fields

    private readonly ImageFigure imageFigure;

    #endregion
    #region constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ClippedImageFigure()
    {
      imageFigure = new ImageFigure();
      // The stack layout lets the image figure fill this figure's area.
      LayoutManager = new StackLayout();
      Add(imageFigure);
    }

    #endregion
    #region properties

    /// <summary>
    /// Associated image element.
    /// </summary>
    public IImageElement ImageElement
    {
      get { return imageFigure.ImageElement; }
      set { imageFigure.ImageElement = value; }
    }

    #endregion
    #region paint

    ///<summary>
    ///Paints the client area specific content of the control.
    ///</summary>
    ///
    ///<param name="graphics">A Graphics object for painting.</param>
    protected override void PaintClientArea(Graphics graphics)
    {
      using(GraphicsPath path = new GraphicsPath())
      {
        // Polygons with fewer than two points are skipped; AddPolygon needs at least two.
        foreach (PointF[] pointList in PointLists)
          if (pointList.Length > 1)
            path.AddPolygon(pointList);
        // The clip is intersected before base painting so the child image only shows inside the
        // polygons and the area already allowed. It is not restored here.
        graphics.SetClip(path, CombineMode.Intersect);
      }

      base.PaintClientArea(graphics);
    }

    /// <summary>
    /// Paint polygons.
    /// </summary>
    /// <param name="graphics">The graphics object.</param>
    protected override void PaintPolygons(Graphics graphics)
    {
      // Outline and fill are suppressed; only the clipped image is drawn.
      return;
    }

    #endregion
  }
}
