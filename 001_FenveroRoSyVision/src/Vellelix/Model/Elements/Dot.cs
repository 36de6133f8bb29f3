/*
 * Point element whose position is read lazily from the document through InquirePosition and then
 * cached. Its list of associated elements is created empty on first access and handed out as the
 * live list.
 */
using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{

  public class Dot : GeometricElement, IDot
  {
    /// <summary>
    /// Null until Position is first read.
    /// </summary>
    IPoint position; 
    IList<IElement> associatedElements;


    public IPoint Position
    {
      // If InquirePosition returns null, the query runs again on each later read.
      get
      {
        if (position == null)
          position = InquirePosition();
        return position;
      }
      // Position is read-only, and any assignment throws NotSupportedException.
      set
      {
        throw new System.NotSupportedException();
      }
    }

    /// <summary>
    /// Returns the same mutable list every time, so callers add or remove entries directly.
    /// </summary>
    public IList<IElement> AssociatedElements
    {
      get {
        if (associatedElements == null)
          associatedElements = new List<IElement>();
        return associatedElements;
      }
    }

    /// <summary>
    /// Reading Position here can trigger the first document query.
    /// </summary>
    public override string ToString()
    {
      var ret = base.ToString();
      if (Position == null)
        ret += "()";
      else
        ret += Position.ToString();

      return ret;
    }

  }
}
