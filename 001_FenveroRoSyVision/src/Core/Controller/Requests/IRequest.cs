namespace Fenvero.RoSyVision.Core.Controller.Requests {
  /// <summary>
  /// Type is an object. When it holds a RequestConstants string, compare it with Equals, because ==
  /// on object compares references.
  /// </summary>
  public interface IRequest {
    object Type { get; set; }
  }

  /// <summary>
  /// Implemented by requests that have a target edit part.
  /// </summary>
  public interface ITargetRequest {
    /// <summary>
    /// Write-only: implementers receive the target edit part but do not expose it.
    /// </summary>
    IEditPart TargetEditPart { set; }
  }
}
