/*
 * Extends the log4net logger interface with a trace level and a check for it, a Log call that
 * takes a level, entry and exit markers, and a Debug overload that takes only an exception.
 */
using log4net;
using log4net.Core;

namespace Fenvero.Util.Logging {
    using System;
    using System.Reflection;

    /// <summary>
    /// Logger interface expands on the ILog interface by
    /// log4net.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public interface ILog : log4net.ILog {
        #region Properties
        bool IsTraceEnabled { get; }
        #endregion
        void Log(log4net.Core.Level level, string message);

        #region Methods
        void Enter();
        void Enter( object message );
        void Exit();
        void Exit( object result );
        /// <summary>
        /// A string argument picks this overload over Exit(object), so a string result reaches Exit
        /// as a message.
        /// </summary>
        void Exit( string message );
        void Trace( object message );
        void Trace( object message, Exception t );
        void TraceFormat( string format, params object[] args );
        void Debug( Exception exception );
        #endregion
    }
}
