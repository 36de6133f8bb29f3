using System;
using System.Runtime.InteropServices;

namespace Fenvero.Util {
    /// <summary>
    /// Copies native data into managed memory.
    /// </summary>
    public static class MarshalHelper {
        /// <summary>
        /// Copies <paramref name="count"/> structures of type <typeparamref name="T"/> that lie one
        /// after another at <paramref name="pointer"/>.
        /// </summary>
        public static T[] PtrToArray<T>( IntPtr pointer, int count ) {
            var result = new T[count];
            int size = Marshal.SizeOf( typeof( T ) );
            for ( int i = 0; i < count; i++ ) {
                result[i] = (T) Marshal.PtrToStructure( new IntPtr( pointer.ToInt64() + (long) i * size ), typeof( T ) );
            }
            return result;
        }
    }
}
