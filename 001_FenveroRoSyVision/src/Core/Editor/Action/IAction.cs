using System;
using Fenvero.RoSyVision.Core.Runtime;

namespace Fenvero.RoSyVision.Core.Editor.Action {
  public interface IAction {
    /// <summary>
    /// Changes are reported through EnabledChanged, which carries the old and new values.
    /// </summary>
    bool Enabled { get; set; }
    string Id { get; set; }

    /// <summary>
    /// Occurs when the enabled status of the action changes. The event handler
    /// is called with the old and new values for the enabled state.
    /// </summary>
    event PropertyChanged<bool> EnabledChanged;

    void Run();
  }
}
