/*
 * Implements a node in a tree of drawable figures: each figure owns a bounds rectangle, an ordered
 * child list, an optional border and an optional layout manager, and sends repaint and relayout
 * requests upward. Changes to bounds, border, size hints or children call Revalidate, which marks
 * each figure on the way up invalid and queues the parentless figure with its UpdateManager;
 * Repaint sends dirty rectangles to that same manager. Validate later walks the tree top-down,
 * running each layout manager before validating the children. Painting fills the background, then
 * paints children in list order through an optional client transformation, then the border. Hit
 * testing scans children in reverse, so the child painted last wins.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Fenvero.Util.Logging;
using Fenvero.Util;
using System.ComponentModel;
using Fenvero.RoSyVision.Core.View.Geometry;
using Fenvero.RoSyVision.Core.View.Layouts;
using Fenvero.RoSyVision.Core.View.WinForms;
namespace Fenvero.RoSyVision.Core.View
{
  public class Figure : SimpleFigure, IFigure
  {
    /// <summary>
    /// Ignores every dirty region, invalid figure and update request; UpdateManager returns it for
    /// a figure with no parent, so repaint and revalidate calls inside a detached subtree are
    /// dropped.
    /// </summary>
    private class EmptyUpdateManager : UpdateManager
    {
      public override void AddDirtyRegion(IFigure figure, RectangleF rect)
      {
      }

      public override void AddInvalidFigure(IFigure figure)
      {
      }

      public override void PerformUpdate()
      {
      }

      public override void PerformUpdate(RectangleF exposed)
      {
      }

      public override IFigure Root
      {
        set
        {
        }
      }
    }
    /// <summary>
    /// Not static, so each figure creates and holds its own do-nothing instance.
    /// </summary>
    private readonly UpdateManager NoManager = new EmptyUpdateManager();
    private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

    public Figure() : base()
    {
    }

    /// <summary>
    /// A new border changes Insets and with them the client area, so the figure is both revalidated
    /// for layout and repainted.
    /// </summary>
    public virtual IBorder Border
    {
      get
      {
        return border;
      }
      set
      {
        border = value;
        Revalidate();
        Repaint();
      }
    }

    public virtual RectangleF Bounds
    {
      get
      {
        return bounds;
      }
      set
      {
        // Erase asks the parent to repaint the old rectangle, so it has to run while bounds still
        // hold the old position and size; hidden figures skip it.
        bool resize = value.Width != bounds.Width || value.Height != bounds.Height;
        bool move = value.X != bounds.X || value.Y != bounds.Y;
        if ((resize || move) && IsVisible)
        {
          Erase();
        }
        if (move)
        {
          // Example: moving from (10,20) to (15,18) gives dx=5 and dy=-2, and every child is
          // shifted by that same delta.
          float dx = value.X - bounds.X;
          float dy = value.Y - bounds.Y;
          // Bounds need to be changed in order for children
          // to translate themselves accordingly. FigureMoved is raised once, below.
          BasicTranslate(dx, dy);
          // Each child goes through Translate, which raises the child's own FigureMoved and
          // recurses into its descendants.
          foreach (IFigure f in Children)
            f.Translate(dx, dy);
        }
        // X and Y were already updated by BasicTranslate, so only width and height are copied
        // here; a pure resize leaves the location untouched.
        bounds.Width = value.Width;
        bounds.Height = value.Height;
        if (move || resize)
        {
          // Only a size change invalidates layout; a pure move keeps the current layout but still
          // raises FigureMoved and repaints the new area.
          if (resize)
            Invalidate();
          OnFigureMoved();
          Repaint();
        }
      }
    }

    public virtual PointF Location
    {
      get
      {
        return Bounds.Location;
      }
      set
      {
        // The early return skips the erase, move event and repaint when the location is unchanged;
        // otherwise the change goes through the Bounds setter.
        if (Location == value)
          return;
        RectangleF r = Bounds;
        r.Location = value;
        Bounds = r;
      }
    }

    public virtual SizeF MaximumSize
    {
      get
      {
        // With no explicit value the maximum is infinite on both axes, which means no limit.
        if (!maximumSize.HasValue)
          return new SizeF(float.PositiveInfinity, float.PositiveInfinity);
        return maximumSize.Value;
      }
      set
      {
        // The first assignment always revalidates; later assignments revalidate only when the
        // value differs.
        if (maximumSize.HasValue && maximumSize.Value == value)
          return;
        maximumSize = value;
        Revalidate();
      }
    }

    public virtual SizeF MinimumSize
    {
      get
      {
        // Passes -1 for both hints, and GetMinimumSize hands them unchanged to the layout manager.
        return GetMinimumSize(-1, -1);
      }
      set
      {
        if (minimumSize.HasValue && minimumSize.Value == value)
          return;
        minimumSize = value;
        Revalidate();
      }
    }

    public virtual SizeF PreferredSize
    {
      get
      {
        // Passes -1 for both hints; GetPreferredSize falls back to the current Size when neither
        // an explicit value nor the layout manager supplies one.
        return GetPreferredSize(-1, -1);
      }
      set
      {
        if (preferredSize.HasValue && preferredSize.Value == value)
          return;
        preferredSize = value;
        Revalidate();
      }
    }

    public virtual SizeF Size
    {
      get
      {
        return Bounds.Size;
      }
      set
      {
        // Skips work when unchanged; otherwise it resizes through the Bounds setter, which keeps
        // the location.
        if (Size == value)
          return;
        RectangleF r = Bounds;
        r.Size = value;
        Bounds = r;
      }
    }

    public virtual string ToolTip
    {
      get
      {
        return toolTip;
      }
      set
      {
        toolTip = value;
      }
    }

    /// <summary>
    /// Returns null when children share this figure's parent coordinates. Otherwise it returns a
    /// translation to the client origin: with bounds at (100,50), a left inset of 2 and a top inset
    /// of 3, a child at (0,0) maps to (102,53). The caller owns the matrix and disposes it.
    /// </summary>
    public virtual Matrix CreateClientTransformation()
    {
      if (UseLocalCoordinates)
      {
        Matrix matrix = new Matrix();
        matrix.Translate(Bounds.X + Insets.Left, Bounds.Y + Insets.Top);
        return matrix;
      }
      return null;
    }

    /// <summary>
    /// Null means identity. The grandparent chain's matrix has the parent's client transform
    /// prepended, so a point is first mapped by the parent and then by the ancestors above it. The
    /// caller owns the result.
    /// </summary>
    public Matrix CreateAbsoluteTransformation()
    {
      if (Parent == null)
        return null;
      Matrix result = Parent.CreateAbsoluteTransformation();
      Matrix here = Parent.CreateClientTransformation();
      if (result == null)
        return here;
      if (here == null)
        return result;
      result.Multiply(here, MatrixOrder.Prepend);
      here.Dispose();
      return result;
    }

    public virtual Insets Insets
    {
      get
      {
        if (this.Border != null)
        {
          return this.Border.GetInsets(this);
        }
        return Insets.Empty;
      }
    }

    /// <summary>
    /// These are the bounds cropped by the insets; in local coordinates only the position is reset
    /// to (0,0), so children lay out from the client origin while the size is kept.
    /// </summary>
    public virtual RectangleF ClientArea
    {
      get
      {
        RectangleF result = Insets.CropRectangle(Bounds);
        if (UseLocalCoordinates)
        {
          result.X = 0.0F;
          result.Y = 0.0F;
        }
        return result;
      }
    }

    /// <summary>
    /// Returns the live list, so inserting or removing through it directly skips the parent,
    /// constraint, notify and revalidate steps that Add and Remove perform.
    /// </summary>
    public virtual IList<IFigure> Children
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return children;
      }
    }

    /// <summary>
    /// Handlers are stored in the lazily created Events list under a static key and are raised by
    /// OnFigureMoved.
    /// </summary>
    public event FigureEventHandler FigureMoved
    {
      add
      {
        Events.AddHandler(EventFigureMoved, value);
      }
      remove
      {
        Events.RemoveHandler(EventFigureMoved, value);
      }
    }

    public virtual ILayoutManager LayoutManager
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return layoutManager;
      }
      set
      {
        layoutManager = value;
        Revalidate();
      }
    }

    public virtual UpdateManager UpdateManager
    {
      get
      {
        // Every figure asks its parent, so the whole tree shares the manager that the top figure
        // supplies; a parentless figure gets the do-nothing manager unless a subclass overrides
        // this.
        if (Parent != null)
          return Parent.UpdateManager;
        return NoManager;
      }
    }

    public virtual bool IsCoordinateSystem
    {
      get
      {
        return UseLocalCoordinates;
      }
    }

    public virtual bool IsEnabled
    {
      get
      {
        return isEnabled;
      }
      set
      {
        isEnabled = value;
      }
    }

    /// <remarks>Override if needed to also return a false when 
    /// this IFigure is obscured entirely by another.</remarks>
    public virtual bool IsShowing
    {
      // A figure with no parent counts as showing whenever it is visible; otherwise each ancestor
      // must also be showing.
      get
      {
        return IsVisible && (Parent == null || Parent.IsShowing);
      }
    }

    public virtual bool IsVisible
    {
      get
      {
        return isVisible;
      }
      set
      {
        // Hiding erases the old area before the flag changes, showing repaints after it changes,
        // and both directions revalidate.
        bool wasVisible = IsVisible;
        if (value == wasVisible)
          return;
        if (wasVisible)
        {
          Erase();
        }
        isVisible = value;
        if (value)
          Repaint();
        Revalidate();
      }
    }

    /// <summary>
    /// Set by AddNotify and cleared by RemoveNotify; Add uses it to decide whether a new child must
    /// be realized at once.
    /// </summary>
    protected virtual bool IsRealized
    {
      get
      {
        return isRealized;
      }
      set
      {
        isRealized = value;
      }
    }

    public virtual bool IsValid
    {
      get
      {
        return isValid;
      }
      set
      {
        isValid = value;
      }
    }

    /// <summary>
    /// False by default; a subclass returning true makes child bounds relative to its client area,
    /// which turns on CreateClientTransformation and the zero-origin ClientArea.
    /// </summary>
    protected virtual bool UseLocalCoordinates
    {
      get
      {
        return false;
      }
    }

    public event FigureEventHandler Validating
    {
      add
      {
        Events.AddHandler(EventValidating, value);
      }
      remove
      {
        Events.RemoveHandler(EventValidating, value);
      }
    }

    public void Add(IFigure figure, object constraint)
    {
      // An index of -1 appends at the end of the child list.
      Add(figure, constraint, -1);
    }

    public virtual void Add(IFigure figure, object contraint, int index)
    {
      // An index equal to Count is accepted and inserts at the end.
      if (index < -1 || index > Children.Count)
        throw new System.ArgumentOutOfRangeException("index", index, "Index does not exist");
      // Check for cycles
      for (IFigure f = this; f != null; f = f.Parent)
        if (figure == f)
          throw new System.ArgumentException("Figure being added introduces cycle");
      // remove from old parent
      if (figure.Parent != null)
        figure.Parent.Remove(figure);
      // The old parent's Remove has already run at this point, so the figure is erased there, its
      // constraint is dropped there, and it is unrealized before it joins this list.
      if (index == -1)
        children.Add(figure);
      else
        Children.Insert(index, figure);
      // Parent is set before SetConstraint and Revalidate, so the layout manager and the upward
      // revalidation both see the new child attached.
      figure.Parent = this;
      if (LayoutManager != null) {
        LayoutManager.SetConstraint(figure, contraint);
      }
      this.Revalidate();
      // A realized parent realizes the new subtree at once; an unrealized parent leaves that to
      // its own later AddNotify.
      if (IsRealized)
        figure.AddNotify();
      figure.Repaint();
    }

    public void Add(IFigure figure)
    {
      Add(figure, null, -1);
    }

    public void Add(IFigure figure, int index)
    {
      Add(figure, null, index);
    }

    /// <summary>
    /// Marks the subtree realized top-down and throws on a second call. Remove calls RemoveNotify
    /// first, which clears the flag, so a realized figure can move between realized parents.
    /// </summary>
    public virtual void AddNotify()
    {
      if (IsRealized)
        throw new System.Exception("addNotify() should not be called multiple times");
      IsRealized = true;
      foreach (IFigure f in Children) {
        f.AddNotify();
      }
    }

    public virtual bool ContainsPoint(float x, float y)
    {
      // The point is in the same coordinates as Bounds, that is, the parent's child coordinates.
      return Bounds.Contains(x, y);
    }

    public virtual bool ContainsPoint(PointF point)
    {
      return ContainsPoint(point.X, point.Y);
    }

    public override void Erase()
    {
      // This is a no-op for a parentless or hidden figure. Otherwise the bounds are mapped through
      // the parent's TranslateToParent before the parent repaints that area.
      if (Parent == null || !IsVisible)
        return;
      RectangleF parentChanges = Parent.TranslateToParent(Bounds);
      Parent.Repaint(parentChanges);
    }

    public virtual IFigure FindFigureAt(float x, float y)
    {
      return FindFigureAtExcluding(x, y, null);
    }

    public virtual IFigure FindFigureAt(PointF point)
    {
      return FindFigureAtExcluding(point.X, point.Y, null);
    }

    public virtual IFigure FindFigureAtExcluding(float x, float y, ICollection<IFigure> collection)
    {
      // Wraps the collection in an ExclusionSearch so that the listed figures are passed over
      // during the search.
      return FindFigureAt(x, y, new ExclusionSearch(collection));
    }

    /// <summary>
    /// A point outside the bounds or a pruned figure ends the search for this subtree. Descendants
    /// are tried first so the deepest hit wins, and this figure is returned only if the search
    /// accepts it. Example: a point on a button inside a panel returns the button, or the panel if
    /// the search rejects the button.
    /// </summary>
    public virtual IFigure FindFigureAt(float x, float y, ITreeSearch search)
    {
      if (!ContainsPoint(x, y))
        return null;
      if (search != null && search.Prune(this))
        return null;
      IFigure figureAt = FindDescendantAtExcluding(x, y, search);
      if (figureAt != null)
        return figureAt;
      if (search != null && !search.Accept(this))
        return null;
      return this;
    }

    protected virtual IFigure FindDescendantAtExcluding(float x, float y, ITreeSearch search)
    {
      // The point is carried as a zero-size rectangle so it can pass through TranslateFromParent
      // into client coordinates.
      RectangleF rect = new RectangleF(x, y, 0, 0);
      rect = TranslateFromParent(rect);
      float cx = rect.X;
      float cy = rect.Y;
      // Points on the border or insets never reach the children.
      if (!ClientArea.Contains(cx, cy))
        return null;
      // Children are scanned last to first because PaintChildren draws in list order, so the child
      // drawn on top is found first; hidden children are skipped.
      for (int i = Children.Count - 1; i >= 0; i--)
      {
        IFigure figure = Children[i];
        if (figure.IsVisible)
        {
          figure = figure.FindFigureAt(cx, cy, search);
          if (figure != null)
            return figure;
        }
      }
      return null;
    }

    public virtual bool Intersects(RectangleF rect)
    {
      return Bounds.IntersectsWith(rect);
    }

    /// <summary>
    /// Looks in this order: the explicit minimum, then the layout manager's answer, then the
    /// preferred size.
    /// </summary>
    public virtual SizeF GetMinimumSize(float wHint, float hHint)
    {
      if (minimumSize.HasValue)
        return minimumSize.Value;
      if (LayoutManager != null)
      {
        SizeF? size = LayoutManager.GetMinimumSize(this, wHint, hHint);
        if (size.HasValue)
          return size.Value;
      }
      return GetPreferredSize(wHint, hHint);
    }

    /// <summary>
    /// Looks in this order: the explicit preferred size, then the layout manager's answer, then the
    /// current Size.
    /// </summary>
    public virtual SizeF GetPreferredSize(float wHint, float hHint)
    {
      if (preferredSize.HasValue)
        return preferredSize.Value;
      if (LayoutManager != null)
      {
        SizeF? size = LayoutManager.GetPreferredSize(this, wHint, hHint);
        if (size.HasValue)
          return size.Value;
      }
      return Size;
    }

    /// <summary>
    /// Marks only this figure invalid and tells its layout manager; InvalidateTree is the form that
    /// also reaches the descendants.
    /// </summary>
    public virtual void Invalidate()
    {
      if (LayoutManager != null)
        LayoutManager.Invalidate();
      IsValid = false;
    }

    public virtual void InvalidateTree()
    {
      Invalidate();
      foreach (IFigure f in Children) {
        f.InvalidateTree();
      }
    }

    protected bool IsValidationRoot()
    {
      // Always false, so Revalidate climbs all the way to the parentless figure.
      return false;
    }

    protected virtual void Layout()
    {
      if (LayoutManager != null)
        LayoutManager.Layout(this);
    }

    public override void Paint(Graphics graphics)
    {
      if (log.IsDebugEnabled)
        log.Debug("Painting " + this.GetType().Name + " " + StringHelper.ToString(Bounds) + ", Clip " + graphics.ClipBounds.ToString());
      // The first saved state covers PaintFigure; it is restored and saved again so that changes
      // made while painting the body cannot leak into the children and border.
      GraphicsState gs = graphics.Save();
      try
      {
        PaintFigure(graphics);
        DisposePens();
        DisposeBrushes();
        graphics.Restore(gs);
        gs = graphics.Save();
        // The border is painted after the children, so it draws over anything they place in the
        // insets.
        PaintClientArea(graphics);
        PaintBorder(graphics);
        DisposePens();
      }
      finally
      {
        graphics.Restore(gs);
      }
    }

    protected virtual void PaintBorder(Graphics graphics)
    {
      if (this.Border != null)
      {
        this.Border.Paint(this, graphics, Geometry.Insets.Empty);
      }
    }
    protected virtual bool ClipChildren
    {
      get
      {
        // True clips each child to its own bounds while it paints.
        return true;
      }
    }
    protected virtual void PaintChildren(Graphics graphics)
    {
      RectangleF clip = graphics.ClipBounds;
      // Under a transform that flips an axis, libgdiplus reports the clip with a negative size.
      clip = RectangleF.FromLTRB(System.Math.Min(clip.Left, clip.Right), System.Math.Min(clip.Top, clip.Bottom),
                                 System.Math.Max(clip.Left, clip.Right), System.Math.Max(clip.Top, clip.Bottom));
      foreach (IFigure child in Children)
      {
        // Children that are hidden or that lie outside the normalized clip are not painted at all.
        if (child.IsVisible && child.Intersects(clip))
        {
          GraphicsState childGs = graphics.Save();
          try
          {
            if (ClipChildren)
            {
              // Clip child bounds in absolute axis
              Matrix m = graphics.Transform;
              graphics.ResetTransform();
              Rectangle r = RectangleHelper.ToSurroundingRectangle(RectangleHelper.TransformRectangle(child.Bounds, m));
              graphics.IntersectClip(r);
              graphics.Transform = m;
              m.Dispose();
            }
            child.Paint(graphics);
          }
          catch (System.Exception e)
          {
            // A failing child is logged and skipped so that its siblings still paint; the finally
            // block restores the graphics state either way.
            if (log.IsErrorEnabled)
              log.Error("Error painting figure " + child, e);
          }
          finally
          {
            graphics.Restore(childGs);
          }
        }
      }
    }
    protected virtual bool OptimizeClientAreaBorderClip
    {
      get
      {
        // With no border, or an opaque border painted after the children, skipping the client-area
        // clip saves work; a border that is not opaque needs the clip.
        return this.Border == null || this.Border.IsOpaque;
      }
    }

    protected virtual void PaintClientArea(Graphics graphics)
    {
      if (Children.Count == 0)
        return;
      bool optimize = OptimizeClientAreaBorderClip;
      Matrix transform = CreateClientTransformation();
      GraphicsState state = null;
      // The graphics state is saved only when the transform or clip is about to change.
      if (!optimize || transform != null)
        state = graphics.Save();
      if (transform != null)
      {
        Matrix m = graphics.Transform;
        // Prepend applies the client translation before the existing transform: with bounds at
        // (100,50) and no insets, a child at (10,10) is drawn at (110,60).
        m.Multiply(transform, MatrixOrder.Prepend);
        graphics.Transform = m;
        m.Dispose();
        transform.Dispose();
      }
      if (!optimize)
        graphics.SetClip(ClientArea, CombineMode.Intersect);
      PaintChildren(graphics);
      if (state != null)
        graphics.Restore(state);
    }

    protected override void PaintFigure(Graphics graphics)
    {
      // A figure that is not opaque paints no background, so whatever the parent drew shows
      // through.
      if (IsOpaque)
        graphics.FillRectangle(BackgroundBrush, Bounds);
    }

    public virtual void Remove(IFigure figure)
    {
      // Throws unless this figure is the child's parent.
      if (figure.Parent != this)
        throw new System.ArgumentException("Figure is not a child", "figure");
      if (IsRealized)
        figure.RemoveNotify();
      if (LayoutManager != null)
        LayoutManager.Remove(figure);
      // Erase returns early once Parent is null, so it must run before the child is detached.
      figure.Erase();
      figure.Parent = null;
      Children.Remove(figure);
      Revalidate();
    }

    public virtual void RemoveAll()
    {
      // Iterates over a copy because Remove changes the child list.
      foreach (IFigure f in new List<IFigure>(Children)) {
          Remove(f);
      }
    }

    public virtual void RemoveNotify()
    {
      // Children are unrealized before the figure itself, bottom-up, which is the reverse of
      // AddNotify.
      foreach (IFigure f in Children) {
        f.RemoveNotify();
      }
      IsRealized = false;
    }

    public override void Repaint()
    {
      Repaint(Bounds);
    }

    public virtual void Repaint(float x, float y, float width, float height)
    {
      // The update manager comes from the top figure; for a detached tree the region is dropped.
      UpdateManager.AddDirtyRegion(this, x, y, width, height);
    }

    public virtual void Repaint(RectangleF rect)
    {
      UpdateManager.AddDirtyRegion(this, rect);
    }

    public virtual void Revalidate()
    {
      // Example: changing a grandchild marks the grandchild, its parent and the top figure
      // invalid, and only the top figure is queued with the update manager.
      Invalidate();
      if (Parent == null || IsValidationRoot())
      {
        UpdateManager.AddInvalidFigure(this);
        return;
      }
      Parent.Revalidate();
    }

    public virtual void Validate()
    {
      // Validating is raised even when the figure is already valid.
      OnValidating();
      // A valid figure stops the descent. This holds because Revalidate marks every ancestor
      // invalid, so an invalid figure always has invalid ancestors.
      if (IsValid)
        return;
      IsValid = true;
      // Layout runs before the children validate, so each child is validated at the bounds its
      // parent just gave it.
      Layout();
      foreach (IFigure f in Children) {
        f.Validate();
      }
    }

    public void SetConstraint(IFigure child, object constraint)
    {
      if (child.Parent != this)
        throw new System.ArgumentException("Figure must be a child");
      if (LayoutManager != null)
        LayoutManager.SetConstraint(child, constraint);
      Revalidate();
    }

    protected virtual void BasicTranslate(float dx, float dy)
    {
      // Moves only this figure's own bounds, without events, repaint or changes to the children.
      bounds.X += dx;
      bounds.Y += dy;
    }
    public virtual void Translate(float dx, float dy)
    {
      BasicTranslate(dx, dy);
      // FigureMoved is raised before the children move; nothing here erases or repaints.
      OnFigureMoved();
      foreach (IFigure f in Children) {
        f.Translate(dx, dy);
      }
    }
    public void SetSize(float width, float height)
    {
      Size = new SizeF(width, height);
    }

    public virtual System.Drawing.RectangleF TranslateFromParent(RectangleF r)
    {
      // Maps from the parent's space into this figure's child coordinates by inverting the client
      // transformation; with a translation of (102,53), the point (110,60) becomes (8,7). Without
      // local coordinates the rectangle is returned unchanged.
      Matrix matrix = CreateClientTransformation();
      if (matrix != null)
      {
        matrix.Invert();
        r = RectangleHelper.TransformRectangle(r, matrix);
        matrix.Dispose();
      }
      return r;
    }

    public RectangleF TranslateToAbsolute(RectangleF r)
    {
      if (Parent != null)
      {
        // The rectangle is in this figure's bounds space; each ancestor in turn maps it outward
        // with its TranslateToParent.
        r = Parent.TranslateToParent(r);
        r = Parent.TranslateToAbsolute(r);
      }
      return r;
    }

    public virtual RectangleF TranslateToParent(RectangleF r)
    {
      Matrix matrix = CreateClientTransformation();
      if (matrix != null)
      {
        r = RectangleHelper.TransformRectangle(r, matrix);
        matrix.Dispose();
      }
      return r;
    }

    public RectangleF TranslateToRelative(RectangleF r)
    {
      if (Parent != null)
      {
        // The recursion converts from the top first, then applies each ancestor's
        // TranslateFromParent on the way back down, which is the inverse of TranslateToAbsolute.
        r = Parent.TranslateToRelative(r);
        r = Parent.TranslateFromParent(r);
      }
      return r;
    }

    protected virtual void OnFigureMoved()
    {
      // The handler is looked up by its static key; nothing is raised when none is registered.
      FigureEventHandler eh = (FigureEventHandler)Events[EventFigureMoved];
      if (eh != null)
        eh(this);
    }

    protected virtual void OnValidating()
    {
      FigureEventHandler eh = (FigureEventHandler)Events[EventValidating];
      if (eh != null)
        eh(this);
    }
    #region Fields

    /// <summary>
    /// Static keys shared by all figures tell the two events apart inside each figure's own handler
    /// list.
    /// </summary>
    private static readonly object EventFigureMoved = new object();
    private static readonly object EventValidating = new object();

    private IList<IFigure> children = new List<IFigure>();

    private IBorder border;
    /// <summary>
    /// Subclasses that write this field directly bypass the erase, repaint and move events of the
    /// Bounds setter.
    /// </summary>
    protected RectangleF bounds = RectangleF.Empty;
    private bool isEnabled = true;
    private bool isVisible = true;
    private string toolTip;

    /// <summary>
    /// Null means not set; the getters then fall back to the layout manager, the current size or no
    /// limit.
    /// </summary>
    protected SizeF? maximumSize;
    protected SizeF? minimumSize;
    protected SizeF? preferredSize;

    private ILayoutManager layoutManager;
    private bool isRealized = false;

    /// <summary>
    /// Starts invalid so the first Validate runs the layout.
    /// </summary>
    private bool isValid = false;

    private System.ComponentModel.EventHandlerList events;
    protected System.ComponentModel.EventHandlerList Events
    {
      get
      {
        // Created on first use, so figures that never register a handler allocate no list.
        if (events == null)
          events = new System.ComponentModel.EventHandlerList();
        return events;
      }
    }
    #endregion
  }
}
