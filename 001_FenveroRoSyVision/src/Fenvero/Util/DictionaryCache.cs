using System.Collections.Generic;

namespace Fenvero.Util {
    /// <summary>
    /// A cache that holds its values strongly until it is dropped.
    /// </summary>
    public class DictionaryCache<TKey, TValue> : Dictionary<TKey, TValue> {
    }
}
