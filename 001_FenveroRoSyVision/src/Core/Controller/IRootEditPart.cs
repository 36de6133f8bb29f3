/*
 * Root of an edit part tree, holding a settable contents part and viewer.
 */
using Fenvero.RoSyVision.Core.Editor;

namespace Fenvero.RoSyVision.Core.Controller {
    public interface IRootEditPart : IEditPart {
        IEditPart Contents { get; set; }
        IEditPartViewer Viewer { get; set; }
    }
}
