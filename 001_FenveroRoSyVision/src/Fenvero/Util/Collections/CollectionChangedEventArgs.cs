using System;

namespace Fenvero.Util.Collections {
    /// <summary>
    /// Arguments of <see cref="CollectionChangedEventHandler"/>: a collection changed.
    /// </summary>
    public class CollectionChangedEventArgs : EventArgs {
    }
}
