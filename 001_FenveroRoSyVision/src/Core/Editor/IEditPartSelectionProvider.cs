/*
 * Selection provider that works on edit parts: Select, AppendSelection, Deselect and DeselectAll
 * act on SelectedEditParts, and the two-argument AppendSelection can mark a part as primary.
 */
using System.Collections.Generic;
using Fenvero.RoSyVision.Core.Controller;

namespace Fenvero.RoSyVision.Core.Editor {
  public interface IEditPartSelectionProvider : ISelectionProvider {
    IList<IEditPart> SelectedEditParts { get; }
    IEditPart Focus { get; set; }
    void Select(IEditPart editpart);
    void AppendSelection(IEditPart editpart);
    void AppendSelection(IEditPart editpart, bool isPrimarySelection);
    void Deselect(IEditPart editpart);
    void DeselectAll();
  }
}
