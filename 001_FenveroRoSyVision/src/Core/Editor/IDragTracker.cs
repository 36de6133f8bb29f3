/*
 * A tool handed out by IEditPart.GetDragTracker, adding a CommitDrag call.
 */
namespace Fenvero.RoSyVision.Core.Editor {
  public interface IDragTracker : ITool {
    void CommitDrag();
  }
}
