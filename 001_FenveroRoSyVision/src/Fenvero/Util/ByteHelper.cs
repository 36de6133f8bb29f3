namespace Fenvero.Util {
    /// <summary>
    /// Byte order helpers for native bitmaps.
    /// </summary>
    public static class ByteHelper {
        /// <summary>
        /// Swaps the two bytes of every 16-bit word in place: the native bitmaps are written in
        /// little-endian words, while a 1 bpp bitmap wants its leftmost pixels in the first byte.
        /// </summary>
        public static void SwapBytes( byte[] data ) {
            for ( int i = 0; i + 1 < data.Length; i += 2 ) {
                byte first = data[i];
                data[i] = data[i + 1];
                data[i + 1] = first;
            }
        }
    }
}
