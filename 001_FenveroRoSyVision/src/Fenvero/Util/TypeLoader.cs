using System;
using System.Reflection;
using Fenvero.Util.Logging;

namespace Fenvero.Util {
    /// <summary>
    /// Creates objects from type names given in settings.
    /// </summary>
    public static class TypeLoader {
        private static readonly ILog log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        /// <summary>
        /// Creates an instance of the type named <paramref name="typeName"/> (assembly-qualified, or
        /// found in the loaded assemblies) through its parameterless constructor. Returns null when
        /// the name is empty or names no type of <typeparamref name="T"/> that can be created.
        /// </summary>
        public static T CreateInstance<T>( string typeName ) where T : class {
            if ( string.IsNullOrEmpty( typeName ) ) {
                return null;
            }
            try {
                Type type = Type.GetType( typeName );
                foreach ( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies() ) {
                    type = type ?? assembly.GetType( typeName );
                }
                return type == null ? null : Activator.CreateInstance( type ) as T;
            }
            catch ( Exception e ) {
                log.Warn( "Could not create an instance of " + typeName, e );
                return null;
            }
        }
    }
}
