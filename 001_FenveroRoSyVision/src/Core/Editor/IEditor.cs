/*
 * A service provider that exposes an edit part viewer and an EditorCreated event carrying an
 * IEditor.
 */
using System;
using System.Reflection;

namespace Fenvero.RoSyVision.Core.Editor {
  [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
  public interface IEditor : IServiceProvider {
    IEditPartViewer EditPartViewer { get; }

    event Action<IEditor> EditorCreated;
  }
}
