/*
 * Input handler for an edit part viewer. EditDomain, Viewer and Properties can only be set, not
 * read, through this interface. Activate and Deactivate switch the tool on and off. Every focus,
 * key and mouse callback, as well as ViewerEntered and ViewerExited, also receives the
 * IEditPartViewer concerned. MouseDown, MouseUp, MouseDoubleClick and MouseMove take
 * HandledMouseEventArgs, whose Handled flag can be set, while MouseWheel and MouseDrag take plain
 * MouseEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenvero.RoSyVision.Core.Editor {
  public interface ITool {
    EditDomain EditDomain { set; }
    IEditPartViewer Viewer { set; }
    IDictionary<object, object> Properties { set; }

    void Activate();
    void Deactivate();
    void FocusGained(EventArgs e, IEditPartViewer viewer);
    void FocusLost(EventArgs e, IEditPartViewer viewer);
    void KeyDown(KeyEventArgs keyEvent, IEditPartViewer viewer);
    void KeyUp(KeyEventArgs keyEvent, IEditPartViewer viewer);
    void MouseDown(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer);
    void MouseUp(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer);
    void MouseDoubleClick(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer);
    void MouseWheel(MouseEventArgs mouseEvent, IEditPartViewer viewer);
    void MouseMove(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer);
    void MouseHover(EventArgs mouseEvent, IEditPartViewer viewer);
    void MouseDrag(MouseEventArgs mouseEvent, IEditPartViewer viewer);
    void ViewerEntered(EventArgs mouseEvent, IEditPartViewer viewer);
    void ViewerExited(EventArgs mouseEvent, IEditPartViewer viewer);
  }
}
