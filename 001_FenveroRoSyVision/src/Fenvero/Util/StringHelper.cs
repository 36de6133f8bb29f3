using System.Collections;
using System.Text;

namespace Fenvero.Util {
    /// <summary>
    /// Text forms of values for log messages.
    /// </summary>
    public static class StringHelper {
        /// <summary>
        /// The value's own text, or its items in brackets for a collection or array.
        /// </summary>
        public static string ToString( object value ) {
            if ( value == null ) {
                return "null";
            }
            var items = value as IEnumerable;
            if ( items == null || value is string ) {
                return value.ToString();
            }
            var text = new StringBuilder( "[" );
            foreach ( object item in items ) {
                text.Append( text.Length > 1 ? ", " : "" ).Append( ToString( item ) );
            }
            return text.Append( "]" ).ToString();
        }
    }
}
