/*
 * Abstract base for objects that collect dirty regions and invalid figures from a figure tree and
 * later validate and repaint them. Subclasses provide the queueing, the Root setter and both
 * PerformUpdate overloads. A control paint maps to PerformUpdate over the graphics clip bounds
 * rounded to whole pixels. Begin and end update calls reach the control only when it is a
 * RoSyControl, and the Painting and Validating events fire through protected helpers that
 * subclasses call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenvero.Util;
using Fenvero.RoSyVision.WinForms.Editor;
namespace Fenvero.RoSyVision.Core.View
{
  public abstract class UpdateManager : System.IDisposable
  {
    #region Fields

    private bool disposed = false;

    #endregion

    public virtual void AddDirtyRegion(IFigure figure, float x, float y, float w, float h)
    {
      AddDirtyRegion(figure, new RectangleF(x, y, w, h));
    }
    public abstract void AddDirtyRegion(IFigure figure, RectangleF rect);
    public abstract void AddInvalidFigure(IFigure figure);
    /// <summary>
    /// Only sets the flag; subclasses can test IsDisposed.
    /// </summary>
    public void Dispose()
    {
      disposed = true;
    }
    protected bool IsDisposed
    {
      get
      {
        return disposed;
      }
    }
    internal virtual void Paint(Graphics graphics)
    {
      // The float clip is converted through ToSurroundingRectangle to an integer rectangle and
      // back to floats before the update.
      PerformUpdate((RectangleF)RectangleHelper.ToSurroundingRectangle(graphics.ClipBounds));
    }
    public virtual Control Control
    {
      // The base class keeps no control and ignores assignments, so BeginUpdate and EndUpdate do
      // nothing unless a subclass stores one.
      get
      {
        return null;
      }
      set
      {
      }
    }
    public virtual void BeginUpdate()
    {
      if (this.Control != null && this.Control is RoSyControl)
      {
        ((RoSyControl)this.Control).BeginUpdate();
      }
    }
    public virtual void EndUpdate()
    {
      if (this.Control != null && this.Control is RoSyControl)
      {
        ((RoSyControl)this.Control).EndUpdate();
      }
    }
    public abstract void PerformUpdate();
    public abstract void PerformUpdate(RectangleF exposed);
    /// <summary>
    /// By default validation is done as part of a full update.
    /// </summary>
    public virtual void PerformValidation()
    {
      // by default included in previous call
      PerformUpdate();
    }
    public event PaintEventHandler Painting;
    public abstract IFigure Root
    {
      set;
    }
    public event System.Action Validating;
    protected virtual void OnPainting(RectangleF damage, IDictionary<IFigure, RectangleF> dirtyRegions)
    {
      if (this.Painting != null)
      {
        this.Painting(damage, dirtyRegions);
      }
    }
    protected virtual void OnValidating()
    {
      if (this.Validating != null)
      {
        this.Validating();
      }
    }
  }
}
