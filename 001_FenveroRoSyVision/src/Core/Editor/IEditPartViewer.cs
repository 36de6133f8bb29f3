/*
 * Ties an edit part tree to a Windows Forms control and an EditDomain. RootEditPart and Contents
 * hold the tree, EditPartFactory creates parts, and two dictionaries look parts up, one keyed by
 * object and one by IFigure. SelectionProvider and Focus track the selection. Reveal works on
 * parts given by reference, and the FindObjectAt overloads find a part by location.
 */
using System.Collections.Generic;
using System.Drawing;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.View;
using System;
using System.Reflection;

namespace Fenvero.RoSyVision.Core.Editor 
{
    [Obfuscation(Feature = "renaming",ApplyToMembers = false)]
    public interface IEditPartViewer 
  {
    [Obfuscation(Feature = "renaming")]
    IEditPart Contents { get; set; }

    System.Windows.Forms.Control Control { get; set; }
    EditDomain EditDomain { get; set; }
    IEditPartFactory EditPartFactory { get; set; }
    IDictionary<object, IEditPart> EditPartRegistry { get; }
    IRootEditPart RootEditPart { get; set; }
    IEditPartSelectionProvider SelectionProvider { get; set; }
    IDictionary<IFigure, IEditPart> VisualPartMap { get; }
    bool RouteEventsToEditDomain { set; }

    IEditPart Focus { get; set; }

    IEditPart FindObjectAt(PointF location);
    IEditPart FindObjectAt(PointF location, Predicate<IEditPart> conditional);
    IEditPart FindObjectAtExcluding(PointF location, ICollection<IFigure> exclusionSet);
    /// <summary>
    /// The fullest lookup overload, taking both a figure exclusion set and a predicate, the same
    /// parameters as IGraphicalEditPart.FindEditPartAtExcluding.
    /// </summary>
    IEditPart FindObjectAtExcluding(PointF location, ICollection<IFigure> exclusionSet, Predicate<IEditPart> conditional);
    void Flush();
    void Reveal(IEditPart editPart);
    void Reveal(ICollection<IEditPart> editParts);
    void SetContents(object contents);
    void SetCursor(System.Windows.Forms.Cursor cursor);
    object GetProperty(string key);
    void SetProperty(string propertyName, object value);
  }
}
