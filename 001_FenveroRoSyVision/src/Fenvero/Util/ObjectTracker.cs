using System;
using System.Collections.Generic;

namespace Fenvero.Util {
    /// <summary>
    /// Keeps one object per key: the first request for a key creates it through the factory, later
    /// requests return the same object.
    /// </summary>
    public class ObjectTracker<TKey, TValue> {
        private readonly Func<TKey, object, TValue> factory;
        private readonly Dictionary<TKey, TValue> objects = new Dictionary<TKey, TValue>();

        /// <param name="factory">Creates the object of a key; gets the key and the init data.</param>
        public ObjectTracker( Func<TKey, object, TValue> factory ) {
            this.factory = factory;
        }

        /// <summary>
        /// The object of <paramref name="key"/>, created with <paramref name="initData"/> when the
        /// key is new.
        /// </summary>
        public TValue GetObject( TKey key, object initData ) {
            TValue value;
            if ( !objects.TryGetValue( key, out value ) ) {
                value = factory( key, initData );
                objects.Add( key, value );
            }
            return value;
        }
    }
}
