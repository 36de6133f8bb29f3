using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Fenvero.RoSyVision.Vellelix.Extern;

namespace Fenvero.RoSyVision.Etka.Vellelix.Extern {
    /// <summary>
    /// Represents the extern class which represent the wrapper for external vellelix dll functions regarding file or image handling.
    /// </summary>
    [Obfuscation( Feature = "renaming", ApplyToMembers = true )]
    internal static class Imis {
        //comment: the method used for file or image handling.
        #region Memory Management
        /// <summary>
        /// Represents an extern method for handling a file or image
        /// </summary>
        /// <param name="i_filnam">name of the file to be used</param>
        /// <param name="i_disp">indicator for display or processing</param>
        /// <param name="i_type">indicator for vellelix file (large or low resolution) or image (tiff) </param>
        /// <param name="i_ifrdonly">indicator whether file should be accessed as write protected</param>
        /// <param name="i_lkey">for dlehres (for large printsheets the name is derived from <code>ENVLOCALkey</code>, empty otherwise); overwritten if i_type equals VELLELIX_GET_LOW_C or VELLELIX_DLE_LOW_C</param>
        /// <param name="i_imgname">for graphics only: name of image page within tiff-file (ignored for vellelix-file); overwritten if i_type equals VELLELIX_GET_LOW_C or VELLELIX_DLE_LOW_C</param>
        /// <param name="io_wdw">IN/OUT window of image or sgdfile; if window width or window height are 0.0 the window is set to the extent of a dle (if i_type is VELLELIX_GETDLE_C or VELLELIX_DLE_LOW_C) or to the extent of the printsheet (if i_type is VELLELIX_GETPS_C or VELLELIX_PS_LOW_C)</param>
        /// <param name="o_handle"> handle of the opened vellelix-file (valid if retcode>=0)</param>
        /// <returns>in case of success the number of 'ScheibenDle' in file; otherwise -1</returns>
        [DllImport( "dib.dll", EntryPoint = "imis_getshdl", CallingConvention = CallingConvention.Cdecl )]
        public static extern int imis_getshdl( /* in     */ string i_filnam,
                                               /* in     */ VellelixDef.VELLELIX_DISP_T i_disp,
                                               /* in     */ VellelixDef.VELLELIX_FILETYP_T i_type,
                                               /* in     */ int i_ifrdonly,
                                               /* in     */  string i_lkey,
                                               /* in     */  string i_imgname,
                                               /* in out */ ref Clg.CLG_BOX_T io_wdw,
                                               /* out    */ ref IntPtr o_handle );
        /// <summary>
        /// Represents an extern method for releasing a used memory space after handling a file or an image
        /// </summary>
        /// <param name="i_handle">valid file handle</param>
        /// <param name="i_leetmode">0) terminate deletemode; 1) don't terminate deletemode, 2) delete even if sgdtracemode is set</param>
        /// <returns>0 if success; -1 and error message otherwise</returns>
        [DllImport( "dib.dll", EntryPoint = "imis_relshdl", CallingConvention = CallingConvention.Cdecl )]
        public static extern int imis_relshdl( /* in */ IntPtr i_handle,
                                               /* in */ IntPtr i_leetmode );
        #endregion
    } // class Imis

} // namespace Fenvero.RoSyVision.Etka.Vellelix.Extern
