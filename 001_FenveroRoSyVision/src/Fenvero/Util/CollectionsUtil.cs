using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvero.Util {
    /// <summary>
    /// Helpers for generic collections.
    /// </summary>
    public static class CollectionsUtil {
        /// <summary>
        /// A read-only list without items.
        /// </summary>
        public static IList<T> EmptyList<T>() {
            return new ReadOnlyCollection<T>( new T[0] );
        }

        /// <summary>
        /// A read-only list holding just <paramref name="item"/>.
        /// </summary>
        public static IList<T> SingletonList<T>( T item ) {
            return new ReadOnlyCollection<T>( new T[] { item } );
        }

        /// <summary>
        /// A read-only view of <paramref name="list"/>.
        /// </summary>
        public static IList<T> AsReadOnly<T>( IList<T> list ) {
            return new ReadOnlyCollection<T>( list );
        }

        /// <summary>
        /// True for a null or empty collection.
        /// </summary>
        public static bool IsEmpty<T>( this ICollection<T> collection ) {
            return collection == null || collection.Count == 0;
        }

        /// <summary>
        /// True when every item of <paramref name="items"/> is in <paramref name="collection"/>.
        /// </summary>
        public static bool ContainsAll<T>( this ICollection<T> collection, IEnumerable<T> items ) {
            foreach ( T item in items ) {
                if ( !collection.Contains( item ) ) {
                    return false;
                }
            }
            return true;
        }

        public static T First<T>( IEnumerable<T> enumerable ) {
            foreach ( T item in enumerable ) {
                return item;
            }
            return default( T );
        }

        public static T Last<T>( IEnumerable<T> enumerable ) {
            T last = default( T );
            foreach ( T item in enumerable ) {
                last = item;
            }
            return last;
        }

        /// <summary>
        /// The items of <paramref name="enumerable"/> as a list; a list is returned as it is.
        /// </summary>
        public static IList<T> ToIList<T>( IEnumerable<T> enumerable ) {
            return enumerable as IList<T> ?? ToList( enumerable );
        }

        /// <summary>
        /// A new list with the items of <paramref name="enumerable"/>.
        /// </summary>
        public static List<T> ToList<T>( IEnumerable<T> enumerable ) {
            // Enumerated item by item: some collections (IsnCollection) don't support CopyTo.
            var list = new List<T>();
            foreach ( T item in enumerable ) {
                list.Add( item );
            }
            return list;
        }
    }
}
