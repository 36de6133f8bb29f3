using System.Drawing;
using Fenvero.RoSyVision.Core.View;
using System.Collections.Generic;
using System;

namespace Fenvero.RoSyVision.Core.Controller {
  /// <summary>
  /// Figure is the part's own visual. ContentPane is the figure exposed as ContentPane.
  /// </summary>
  public interface IGraphicalEditPart : IEditPart, IServiceProvider {
    IFigure Figure { get; }
    IFigure ContentPane { get; }

    /// <summary>
    /// The constraint is an untyped object, so its meaning depends on the layout of the figure it
    /// is applied to.
    /// </summary>
    void SetLayoutConstraint(IEditPart child, IFigure figure, object constraint);

    /// <summary>
    /// Traverses the receiver's descendants, including itself, returning the edit
    /// part whose figure contains the given location and for which the given
    /// Conditional is true.
    /// </summary>
    /// <param name="location"></param>
    /// <param name="exclusionSet"></param>
    /// <param name="conditional"></param>
    /// <returns></returns>
    IEditPart FindEditPartAtExcluding(PointF location, ICollection<IFigure> exclusionSet, Predicate<IEditPart> conditional);
  }
}
