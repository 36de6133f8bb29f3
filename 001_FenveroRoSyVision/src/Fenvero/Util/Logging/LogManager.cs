/*
 * Wraps a type's log4net logger in a private Logger that adds trace-level methods and Enter/Exit
 * calls. GetLogger builds a new wrapper on every call. Enter, Exit and TraceFormat test
 * IsTraceEnabled first, so the stack walk and string building are skipped when Trace is off. Trace
 * itself passes straight to log4net, which filters by level.
 */
using System;
using System.Diagnostics;
using log4net.Core;

namespace Fenvero.Util.Logging {
    /// <summary>
    /// Hands out the project's <see cref="ILog"/> loggers; each one writes through the log4net
    /// logger of the same type.
    /// </summary>
    public static class LogManager {
        public static ILog GetLogger( Type type ) {
            return new Logger( log4net.LogManager.GetLogger( type ).Logger );
        }

        /// <summary>
        /// The log4net logger with the extra members of <see cref="ILog"/>; Trace and the
        /// Enter/Exit calls log at <see cref="Level.Trace"/>, below Debug.
        /// </summary>
        private class Logger : LogImpl, ILog {
            /// <summary>
            /// Passed to every Log call as the stack boundary, so log4net reports the caller's
            /// location rather than a frame inside this wrapper.
            /// </summary>
            private static readonly Type declaringType = typeof( Logger );

            public Logger( ILogger logger ) : base( logger ) {
            }

            public bool IsTraceEnabled {
                get { return Logger.IsEnabledFor( Level.Trace ); }
            }

            public void Log( Level level, string message ) {
                Logger.Log( declaringType, level, message, null );
            }

            public void Enter() {
                if ( IsTraceEnabled ) {
                    Trace( "Enter " + CallerName() );
                }
            }

            public void Enter( object message ) {
                if ( IsTraceEnabled ) {
                    Trace( "Enter " + CallerName() + ": " + message );
                }
            }

            public void Exit() {
                if ( IsTraceEnabled ) {
                    Trace( "Exit " + CallerName() );
                }
            }

            public void Exit( object result ) {
                if ( IsTraceEnabled ) {
                    Trace( "Exit " + CallerName() + " returns " + result );
                }
            }

            public void Exit( string message ) {
                if ( IsTraceEnabled ) {
                    Trace( "Exit " + CallerName() + ": " + message );
                }
            }

            public void Trace( object message ) {
                Logger.Log( declaringType, Level.Trace, message, null );
            }

            public void Trace( object message, Exception t ) {
                Logger.Log( declaringType, Level.Trace, message, t );
            }

            /// <summary>
            /// string.Format runs only when Trace is on, so callers can pass arguments without
            /// paying for formatting.
            /// </summary>
            public void TraceFormat( string format, params object[] args ) {
                if ( IsTraceEnabled ) {
                    Trace( string.Format( format, args ) );
                }
            }

            public void Debug( Exception exception ) {
                // The exception's message becomes the log text, with the exception attached; a
                // null argument throws before anything is logged.
                Logger.Log( declaringType, Level.Debug, exception.Message, exception );
            }

            /// <summary>
            /// The fixed depth assumes each Enter/Exit overload calls this directly; adding another
            /// call level in between would name the wrong method.
            /// </summary>
            private static string CallerName() {
                // Frame 0 is this method, 1 the Enter/Exit overload, 2 its caller.
                var method = new StackFrame( 2 ).GetMethod();
                // A frame without a method gives "?", e.g. "Enter ?".
                return method == null ? "?" : method.DeclaringType.Name + "." + method.Name;
            }
        }
    }
}
