using System;

namespace Fenvero.Util.Collections {
    /// <summary>
    /// The item that was added to or removed from a list.
    /// </summary>
    public class ItemEventArgs<T> : EventArgs {
        public ItemEventArgs( T item ) {
            Item = item;
        }

        public T Item { get; private set; }
    }
}
