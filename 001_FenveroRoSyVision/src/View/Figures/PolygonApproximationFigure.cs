using System;
using System.Collections.Generic;
using System.Drawing;

using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.WinForms.Model.Geometry;
using System.Drawing.Drawing2D;
using Fenvero.Util;

namespace Fenvero.RoSyVision.View.Figures
{
  /// <summary>
  /// Shows a polygon approximation.
  /// </summary>
  public class PolygonApproximationFigure : Shape
  {
    #region Fields

    private IMultiplePolygonApproximation element;
    private IList<PointF[]> pointLists;
    private double lastResolutionFactor;

    #endregion
    #region Properties

    /// <summary>
    /// Associated element.
    /// </summary>
    public IMultiplePolygonApproximation Element
    {
      get
      { 
        return element; 
      }
      set
      {
        element = value;
        ResetPointLists();
      }
    }

    /// <summary>
    /// Returns the current resolution factor.
    /// </summary>
    protected double ResolutionFactor
    {
      get
      {
        Matrix transform = CreateAbsoluteTransformation();
        double factor = 0;
        if (transform != null)
        {
          // Uses the larger magnitude of the matrix's X-scale and Y-shear elements as the zoom, so
          // a rotated or mirrored view still counts.
          factor = Math.Max(Math.Abs(transform.Elements[0]), Math.Abs(transform.Elements[2]));
          transform.Dispose();
        }
        // Falls back to scale 1 when there is no transform or the element is zero, so the division
        // never hits zero.
        if (factor == 0)
          factor = 1;
        // Half a device unit in figure units: at zoom 2 this gives 0.25, so approximation gets
        // finer as zoom increases.
        return 0.5 / factor;
      }
    }

    /// <summary>
    /// Gets the list of lists of points for all polygons.
    /// </summary>
    protected IList<PointF[]> PointLists
    {
      get
      {
        if (pointLists == null)
          pointLists = CreatePointLists();
        return pointLists;
      }
    }

    ///<summary>
    ///Gets the bounds of this figure, specified in the parent's coordinate space.
    ///</summary>
    public override RectangleF Bounds
    {
      get
      {
        // An empty bounds value signals that bounds must be recomputed from the points;
        // ResetPointLists clears it.
        if (bounds.IsEmpty)
        {
          RectangleF calculatedBounds = RectangleF.Empty;
          bool first = true;
          foreach (PointF[] points in PointLists)
          {
            for (int i = 0; i < points.Length; i++)
            {
              if (first)
              {
                calculatedBounds = new RectangleF(points[i], SizeF.Empty);
                first = false;
              }
              else
              {
                // Points are added one at a time, starting from the first point, so the origin
                // never joins the union unless it is one of the points.
                calculatedBounds = RectangleF.Union(calculatedBounds, new RectangleF(points[i], SizeF.Empty));
              }
            }
          }
          // Grows by half the line width so that outlines stay inside the bounds; with LineWidth
          // 3, that is 1.5 on each side.
          float margin = (float)(LineWidth / 2.0);
          calculatedBounds.Inflate(margin, margin);
          bounds = calculatedBounds;
        }
        return base.Bounds;
      }
      set
      {
        base.Bounds = value;
      }
    }

    #endregion
    #region Methods

    /// <summary>
    /// Creates the point list for this instance.
    /// </summary>
    /// <returns></returns>
    protected virtual IList<PointF[]> CreatePointLists()
    {
      if (Element == null)
        return CollectionsUtil.EmptyList<PointF[]>();

      // The factor is stored so that PaintFigure can see when the zoom has changed and recompute
      // the points.
      lastResolutionFactor = ResolutionFactor;
      IList<IList<IPoint>> points = Element.CreateApproximation(lastResolutionFactor);
      IList<PointF[]> pointLists = new List<PointF[]>(points.Count);
      foreach (IList<IPoint> subPoints in points)
      {
        PointF[] pointList = new PointF[subPoints.Count];
        for (int i = 0; i < subPoints.Count; i++)
        {
          pointList[i] = GeometryConverter.ToPointF(subPoints[i]);
        }
        pointLists.Add(pointList);
      }
      return pointLists;
    }

    /// <summary>
    /// Resets the point lists.
    /// </summary>
    protected void ResetPointLists()
    {
      pointLists = null;
      bounds = RectangleF.Empty;
    }

    /// <summary>
    /// Validates this instance.
    /// </summary>
    public override void Validate()
    {
      ResetPointLists();
      base.Validate();
    }

    /// <summary>
    /// Translates this instance in basic coordinate space.
    /// </summary>
    /// <param name="dx">The dX.</param>
    /// <param name="dy">The dY.</param>
    protected override void BasicTranslate(float dx, float dy)
    {
    }

    /// <summary>
    /// Erases the figure.
    /// </summary>
    public override void Erase()
    {
      base.Erase();
      ResetPointLists();
    }

    ///<summary>
    ///Paints a figure.
    ///</summary>
    ///
    ///<param name="graphics">A Graphics for painting.</param>
    protected override void PaintFigure(Graphics graphics)
    {
      base.PaintFigure(graphics);

      if(Fill || Outline)
      {
        // Points are rebuilt whenever the zoom changes, keeping the approximation matched to the
        // current resolution.
        if (lastResolutionFactor != ResolutionFactor)
          ResetPointLists();
        
        PaintPolygons(graphics);
      }
    }

    /// <summary>
    /// Paint polygons.
    /// </summary>
    /// <param name="graphics">The graphics object.</param>
    protected virtual void PaintPolygons(Graphics graphics)
    {
      foreach (PointF[] pointList in PointLists)
      {
        if (pointList.Length > 1)
        {
          if (Fill)
            graphics.FillPolygon(BackgroundBrush, pointList);
          if (Outline)
            graphics.DrawPolygon(Pen, pointList);
        }
      }
    }

    ///<summary>
    ///Fills the shape using the currently assigned background brush.
    ///</summary>
    ///
    ///<param name="graphics">Graphics for painting.</param>
    protected override void FillShape(Graphics graphics)
    {
    }

    ///<summary>
    ///Outlines the shape using the currently assigned foreground pen.
    ///</summary>
    ///
    ///<param name="graphics">Graphics for painting.</param>
    protected override void OutlineShape(Graphics graphics)
    {
    }

    #endregion
  }
}
