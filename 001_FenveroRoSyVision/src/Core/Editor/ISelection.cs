/*
 * Minimal selection contract: callers can only ask whether it is empty.
 */
namespace Fenvero.RoSyVision.Core.Editor {
  public interface ISelection {
    bool IsEmpty { get; }
  }
}
