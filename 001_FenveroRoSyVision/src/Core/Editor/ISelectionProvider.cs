/*
 * Holds a settable ISelection and raises SelectionChanged with SelectionChangedEventArgs.
 */
using System;

namespace Fenvero.RoSyVision.Core.Editor {
  public interface ISelectionProvider {
    ISelection Selection { get; set; }

    event EventHandler<SelectionChangedEventArgs> SelectionChanged;
  }
}
