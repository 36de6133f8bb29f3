/*
 * Cdecl entry points of dib.dll that size and render mrci raster data into a caller-owned bitmap
 * buffer, report cache statistics and release the cache of an element. raco_inqbmsize reports
 * o_bmlength, which can size the buffer passed as o_bm together with i_bmlength to
 * raco_mrcicache2bm or raco_mrciarea2bm.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenvero.RoSyVision.Vellelix.Extern
{

    internal static class Raco
    {
        /// <summary>
        /// Filter ids run from 1 to 17 with no zero entry.
        /// </summary>
        public const int RACO_BICUBFILT_C = 1;                   //* Bicubic  */
        public const int RACO_BOXFILT_C = 2;                   //* Box     */
        public const int RACO_TENTFILT_C = 3;                    //* Tent    */
        public const int RACO_BELLFILT_C = 4;                    //* Bell    */
        public const int RACO_BSPLINFILT_C = 5;                   //* B-Spline */
        public const int RACO_MITCHFILT_C = 6;                   //* Mitchell */
        public const int RACO_LANC3FILT_C = 7;                   //* Lanczos3 */
        public const int RACO_BLACKFILT_C = 8;                   //* Black   */
        public const int RACO_LANC4FILT_C = 9;                   //* Lanczos4 */
        public const int RACO_LANC6FILT_C = 10;                   //* Lanczos6 */
        public const int RACO_LANC12FILT_C = 11;                   //* Lanczos12 */
        public const int RACO_KAISERFILT_C = 12;                   //* Kaiser  */
        public const int RACO_GAUSSFILT_C = 13;                   //* Gauss   */
        public const int RACO_CATMULLFILT_C = 14;                   //* Catmull-Rom */
        public const int RACO_QUINTFILT_C = 15;                   //* Quintic */
        public const int RACO_QUAPPFILT_C = 16;                   //* Quadratic-Approximated */
        public const int RACO_QUMIXFILT_C = 17;                   //* Quadratic-Mixed */

        /// <summary>
        /// Native code calls this with a log string; a delegate passed to raco_mrciarea2bm must
        /// stay referenced by managed code while native code can still call it, or the garbage
        /// collector may reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void RACO_LOGCB_RTN(string i_logstr);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int raco_inqbmsize(IntPtr i_sgdfile, int i_isn, ref Rst.RST_BOX_T i_mrcibox, ref Clg.CLG_SLINTRAF_T i_mrci2vp, out int o_imageWidth, out int o_imageHeight, out int o_BytePerPixel, out int o_BytePerLine, out int o_bmlength);

        /// <summary>
        /// i_backgrcolo is an int array marshalled as a pointer to its first element.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int raco_mrcicache2bm(IntPtr i_sgdfile, int i_isn, ref Rst.RST_BOX_T i_mrcibox, ref Clg.CLG_SLINTRAF_T i_mrci2vp, int i_transpcolo, int[] i_backgrcolo, string i_blu2colofile, int i_scalemeth, int i_resampmeth, double i_gammafact, double i_filtscale, int i_maxnrcache, int i_ifhalftone, int i_bmlength, IntPtr o_bm);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int raco_mrciarea2bm(IntPtr i_sgdfile, int i_isn, int i_areaisn, string i_blu2yelfile, ref Rst.RST_BOX_T i_mrcibox, ref Clg.CLG_SAFFTRAF_T i_mrci2vp, double i_bloweps, RACO_LOGCB_RTN i_logrtn, int i_transpcolo, int i_areatrpcolo, int[] i_backgrcolo, int i_resampmeth, double i_gammafact, double i_filtscale, int i_maxnrcache, int i_ifhalftone, int i_bmlength, IntPtr o_bm);

        /// <summary>
        /// Returns counters only through out parameters: total and hit counts, their ar-prefixed
        /// counterparts, and o_nrcache.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void raco_inqcachstatist(out uint o_nrtot, out uint o_nrhit, out uint o_arnrtot, out uint o_arnrhit, out int o_nrcache);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void raco_bmfreecache(IntPtr i_sgdfile, int i_isn);


    }
}
