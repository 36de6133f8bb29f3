using System.Text;
using System.Runtime.InteropServices;

namespace Fenvero.RoSyVision.Vellelix.Extern {
    /// <summary>
    /// Represents the wrapper for external vellelix dll functions regarding message handling and the environment.
    /// </summary>
    internal static class Bas {
        //comment: the severity codes of messages.
        #region Structs, Enums, Constants

        /// <summary>
        /// Represents the severity codes of messages.
        /// </summary>
        public enum SeverityCodes 
        {
            /// <summary>
            /// Unknown message
            /// </summary>
            MSG_UNKNOWN_C = -4,
            /// <summary>
            /// Fatal error
            /// </summary>
            MSG_FATAL_C   = -3,
            /// <summary>
            /// Error as warning (leet only)
            /// </summary>
            MSG_ERROR_C   = -2,
            /// <summary>
            /// Warning
            /// </summary>
            MSG_WARNING_C = -1,
            /// <summary>
            /// Information
            /// </summary>
            MSG_INFO_C    = 0,
            /// <summary>
            /// Normal msg in trace file or not traced
            /// </summary>
            MSG_MSG_C     = 1,
            /// <summary>
            /// No message (!)
            /// </summary>
            MSG_NOMSG_C   = 99
        }

        #endregion

        //comment: the method used for error handling.
        #region Message
        /// <summary>
        /// Represents the definition of an error handler for the vellelix c dll.
        /// </summary>
        /// <param name="i_severity">
        /// <see cref="SeverityCodes"/>:
        /// MSG_UNKNOWN_C: severity unknown  ;
        /// MSG_FATAL_C: fatal error (routine aborted);
        /// MSG_ERROR_C: error as warning (leet only) ;
        /// MSG_WARNING_C: warning (message) - user interaction may improve;
        /// MSG_INFO_C: information (important) ;
        /// MSG_MSG_C: normal message for trace file or for leet/log file (non important issues);
        /// MSG_NOMSG_C: no message (!).
        /// </param>
        /// <param name="i_errcode">
        /// Error code for each 'source' (spec) specific.
        /// </param>
        /// <param name="i_rtncode">
        /// Return value of the called external procedure.
        /// </param>
        /// <param name="i_interncode">
        /// Internal (different) error code.
        /// </param>
        /// <param name="i_message">
        /// Message string (134 Bytes incl. '\0').
        /// </param>
        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        public delegate int BAS_ERRHANDLER_RTN( /* in     */ int i_severity,
                                                /* in     */ int i_errcode,
                                                /* in     */ int i_rtncode,
                                                /* in     */ int i_interncode,
                                                /* in     */ System.Text.StringBuilder i_message );
        /// <summary>
        /// Defines an error handling routine for the vellelix c dll. The routine will be called from processing functions of StringTransfer if they detect some sort of error.
        /// </summary>
        /// <param name="applhandler">address of special error handling routine</param>
        /// <returns>0 if success, 1 otherwise</returns>
        [DllImport( "dib.dll", EntryPoint = "bas_setmsghandler", CallingConvention = CallingConvention.Cdecl )]
        internal static extern int bas_setmsghandler( /* in */ BAS_ERRHANDLER_RTN applhandler );

        /// <summary>
        /// Gets the actual address of the application: specific error handling routine
        /// </summary>
        /// <returns> 0 if no special routine is set, address of callback routine otherwise</returns>
        [DllImport( "dib.dll", EntryPoint = "bas_getmsghandler", CallingConvention = CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.FunctionPtr )]
        internal static extern BAS_ERRHANDLER_RTN bas_getmsghandler();

        /// <summary>
        /// Removes the error handler for the vellelix c dll. This means every call to a DLL function which detects an error an error message box is displayed that shows the 'severity', 'error code' and a 030misc error text' as no special error handling routine is set.
        /// </summary>
        /// <returns>0 if success, 1 otherwise</returns>
        [DllImport( "dib.dll", EntryPoint = "bas_resetmsghandler", CallingConvention = CallingConvention.Cdecl )]
        internal static extern int bas_resetmsghandler();
        #endregion

        //comment: the method used for handling operating system based environment commands.
        #region Operating System
        /// <summary>
        /// Defines an operating system command to get the value of an environment variable
        /// </summary>
        /// <param name="i_envname">name of environment variable</param>
        /// <returns>NULL and error message if i_envname is NULL, else empty string or actual value of i_envname</returns>
        /// <remarks>The returned string belongs to the environment and must not be freed, so it is read with
        /// Marshal.PtrToStringAnsi.</remarks>
        [DllImport( "dib.dll", EntryPoint = "bas_getenv", CallingConvention = CallingConvention.Cdecl )]
        internal static extern System.IntPtr bas_getenv( /* in     */ [MarshalAs( UnmanagedType.LPStr )] string i_envname );

        /// <summary>
        /// Defines an operating system command to put the content of an environment variable to an environment variable
        /// </summary>
        /// <param name="i_envname">name of environment variable</param>
        /// <param name="i_envvalue">string to be injected</param>
        /// <returns>0 in case of error ok and with warning, -1 in case of error</returns>
        [DllImport( "dib.dll", EntryPoint = "bas_putenv", CallingConvention = CallingConvention.Cdecl )]
        internal static extern int bas_putenv( /* in     */ [MarshalAs( UnmanagedType.LPStr )] string i_envname,
                                               /* in     */ [MarshalAs( UnmanagedType.LPStr )] string i_envvalue );

        /// <summary>
        /// Defines an operating system command to expand the content of the given string (i_envstr) by the value of the specified environment variables within (i_envstr)   
        /// </summary>
        /// <param name="i_envstr">if the key environment (value of which is set) is in the string the string is expanded ( i.e. $(name) or ${name}) </param>
        /// <returns>NULL and error message if i_envstr is a NULL pointer, string or NULL (i_envstr is empty or contains only invalid environment-names)</returns>
        [DllImport( "dib.dll", EntryPoint = "bas_expandenv", CallingConvention = CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.LPStr )]
        internal static extern string bas_expandenv( /* in     */ [MarshalAs( UnmanagedType.LPStr )] string i_envstr );
        #endregion
    } // class Bas

} // namespace Fenvero.RoSyVision.Vellelix.Extern
