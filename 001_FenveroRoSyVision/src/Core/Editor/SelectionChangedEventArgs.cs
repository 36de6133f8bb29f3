using System;

namespace Fenvero.RoSyVision.Core.Editor {
  /// <summary>
  /// Carries the selection as it is after the change.
  /// </summary>
  public class SelectionChangedEventArgs : EventArgs {
    public SelectionChangedEventArgs(ISelection selection) {
      Selection = selection;
    }

    public ISelection Selection { get; private set; }
  }
}
