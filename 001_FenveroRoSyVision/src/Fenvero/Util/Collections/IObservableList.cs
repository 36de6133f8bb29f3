using System.Collections.Generic;

namespace Fenvero.Util.Collections {
    /// <summary>
    /// List that raises events when its content changes.
    /// </summary>
    public interface IObservableList<T> : IList<T> {
        #region Events
        /// <summary>
        /// Triggered when an item is added to the list.
        /// </summary>
        event ItemEventHandler<T> ItemAdded;

        /// <summary>
        /// Triggered when an item is removed from the list.
        /// </summary>
        event ItemEventHandler<T> ItemRemoved;

        /// <summary>
        /// Triggered when the collection changes.
        /// </summary>
        event CollectionChangedEventHandler CollectionChanged;
        #endregion
    }

    /// <summary>
    /// The second argument wraps the item that was added or removed.
    /// </summary>
    public delegate void ItemEventHandler<T>( object source, ItemEventArgs<T> item );

    /// <summary>
    /// Lists the kinds of change a CollectionChanged event can report. Reset stands for a change
    /// too broad to describe item by item.
    /// </summary>
    public enum CollectionChangedAction {
        Add,
        Remove,
        Replace,
        Move,
        Reset
    }

    /// <summary>
    /// Handler for when a collection change has occured.
    /// </summary>
    public delegate void CollectionChangedEventHandler( object sender, CollectionChangedEventArgs e );
}
