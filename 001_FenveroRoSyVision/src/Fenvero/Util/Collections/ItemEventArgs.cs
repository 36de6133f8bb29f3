using System;

namespace Fenvero.Util.Collections {
    /// <summary>
    /// Arguments of <see cref="ItemEventHandler{T}"/>: an item was added to or removed from a list.
    /// </summary>
    public class ItemEventArgs<T> : EventArgs {
    }
}
