using System.Collections.Generic;

namespace Fenvero.RoSyVision.Core.Controller {
  /// <summary>
  /// Helps the viewer to reveal edit parts that are outside the current viewport.
  /// </summary>
  public interface IExposeHelper {

    /// <summary>
    /// Scrolls as much as necessary to reveal the descendant, while also maintaining
    /// the current scroll position and zoom as much as possible.
    /// </summary>
    /// <param name="editParts"></param>
    void ExposeDescendant(ICollection<IEditPart> editParts);

  }
}
