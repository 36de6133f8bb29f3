using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvero.RoSyVision.View.Figures
{
  /// <summary>
  /// Renders fills for composite paths.
  /// </summary>
  public class ComposedPolygonApproximationFigure : PolygonApproximationFigure
  {
    /// <summary>
    /// Paint polygons.
    /// </summary>
    /// <param name="graphics">The graphics object.</param>
    protected override void PaintPolygons(Graphics graphics)
    {
      // All polygons go into a single path, so the default alternate fill mode leaves overlapping
      // parts such as holes unfilled, which separate fills would not.
      using(GraphicsPath path = new GraphicsPath())
      {
        foreach (PointF[] pointList in PointLists)
        {
          if (pointList.Length > 1)
            path.AddPolygon(pointList);
        }

        if (Fill)
          graphics.FillPath(BackgroundBrush, path);
        if (Outline)
          graphics.DrawPath(Pen, path);
      }
    }
  }
}
