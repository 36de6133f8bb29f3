/*
 * Presents a source list as a read-only list of targets by calling the subclass's MapToTarget each
 * time an item is read, with no caching, so every indexer access or enumeration maps the item
 * afresh. Count comes straight from the source, so the view follows later changes to that list.
 * IndexOf and Contains go through the indexer, and CopyTo through the enumerator, so each maps
 * every item it passes over. The members that would change the list throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenvero.Util.Collections {
    /// <summary>
    /// Read-only list over a source list whose items are mapped to targets only when they are
    /// read.
    /// </summary>
    public abstract class LazyMappingList<TTarget, TSource> : IList<TTarget> {
        private readonly IList<TSource> sourceList;

        protected LazyMappingList( IList<TSource> sourceList ) {
            this.sourceList = sourceList;
        }

        protected IList<TSource> SourceList {
            get { return sourceList; }
        }

        /// <summary>
        /// Maps one source item to its target.
        /// </summary>
        protected abstract TTarget MapToTarget( TSource source );

        public TTarget this[int index] {
            get { return MapToTarget( sourceList[index] ); }
            set { throw new NotSupportedException(); }
        }

        public int Count {
            get { return sourceList.Count; }
        }

        public bool IsReadOnly {
            get { return true; }
        }

        public int IndexOf( TTarget item ) {
            for ( int i = 0; i < sourceList.Count; i++ ) {
                // This is object.Equals, so for a reference type that does not override Equals, a
                // target matches only when MapToTarget hands back the very same object.
                if ( Equals( this[i], item ) ) {
                    return i;
                }
            }
            return -1;
        }

        public bool Contains( TTarget item ) {
            return IndexOf( item ) >= 0;
        }

        public void CopyTo( TTarget[] array, int arrayIndex ) {
            // The array length is not checked first; a too-short array throws partway through,
            // after the earlier items were already written.
            foreach ( TTarget item in this ) {
                array[arrayIndex++] = item;
            }
        }

        /// <summary>
        /// An iterator: mapping is deferred, and each MoveNext maps one source item.
        /// </summary>
        public IEnumerator<TTarget> GetEnumerator() {
            foreach ( TSource source in sourceList ) {
                yield return MapToTarget( source );
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public void Add( TTarget item ) {
            throw new NotSupportedException();
        }

        public void Clear() {
            throw new NotSupportedException();
        }

        public void Insert( int index, TTarget item ) {
            throw new NotSupportedException();
        }

        public bool Remove( TTarget item ) {
            throw new NotSupportedException();
        }

        public void RemoveAt( int index ) {
            throw new NotSupportedException();
        }
    }
}
