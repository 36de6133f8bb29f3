using System;

namespace Fenvero.Util.Collections {
    /// <summary>
    /// The kind of change a collection went through.
    /// </summary>
    public class CollectionChangedEventArgs : EventArgs {
        public CollectionChangedEventArgs( CollectionChangedAction action ) {
            Action = action;
        }

        public CollectionChangedAction Action { get; private set; }
    }
}
