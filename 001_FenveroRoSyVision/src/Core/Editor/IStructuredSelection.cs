/*
 * Typed, enumerable selection offering its first element, its count, and array and list forms.
 */
using System.Collections.Generic;

namespace Fenvero.RoSyVision.Core.Editor {
  public interface IStructuredSelection<T> : ISelection, IEnumerable<T> {
    T FirstElement { get; }
    int Count { get; }
    T[] ToArray();
    IList<T> ToList();
  }
}
