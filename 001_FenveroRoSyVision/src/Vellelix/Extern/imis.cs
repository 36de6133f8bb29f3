/*
 * Cdecl entry points of dib.dll for per-aspect display options, conversion of lines and areas into
 * envelope lassos, and text joker replacement. Each handle-producing call has a matching release:
 * imis_initdisopts with imis_enddispopts, imis_cvt2lasso with imis_freecvtlassos, imis_clc2lasso
 * with imis_freelassohdl. String parameters are marshalled as ANSI under the default DllImport
 * settings.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenvero.RoSyVision.Vellelix.Extern
{
    internal static class Imis
    {

        /// <summary>
        /// The o_asphdl obtained here is the i_asphdl that imis_inqdispopts reads and
        /// imis_enddispopts closes, so queries belong between those two calls.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
            int imis_initdisopts(IntPtr i_sgdfile, string i_aspfilename, string i_aspectname, string i_aspectgroup, int i_aspectnr, out IntPtr o_asphdl);

        /// <summary>
        /// One call returns the priority, o_rosycolor, the red, green and blue components and all
        /// line style settings as separate out values.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int imis_inqdispopts(IntPtr i_sgdfile, int i_isn, IntPtr i_asphdl, out uint o_dispprio, out int o_rosycolor, out int o_red, out int o_green, out int o_blue, out int o_style, out int o_transparent, out int o_dash, out int o_width, out int o_widthdot, out int o_joincap, out int o_limit, out int o_smooth, out int o_locked);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
            void imis_enddispopts(IntPtr i_asphdl);

        // Linie zu Umschlagslasso
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int imis_cvt2lasso(IntPtr i_sgdhandle, int i_isn, ref Clg.CLG_SAFFTRAF_T i_trafo, double i_eps, out int o_nr, out IntPtr o_lassos);

        // Freigabe von Arrayspeicher fuerUmschlagslassos
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void imis_freecvtlassos(int i_nr, IntPtr i_lassos);

        // Flaeche zu Umschlagslasso, Trafoaufruf im Doppelpack !
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int imis_clc2lasso(IntPtr i_sgdfile, int i_isn, ref Clg.CLG_SAFFTRAF_T i_trafo, double i_eps, int i_cvtmode, out int o_nrsling, out int o_lashdl);

        //   kommt bld oder auch pro_clc.c nach Umschlagslasso  !!
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int imis_getlasloopnrv(int i_lashdl, int i_loopind, out int o_nrvtx);

        // Ermitteln der Vertices einer klc: Umschlagslasso aufbauen
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int imis_getlasloopvtx(int i_lashdl, int i_loopind, int i_maxnr, out int o_nrvtx, [Out] Clg.CLG_POSITION2D_T[] o_vtx);

        // wenn Umschlagslassodaten nicht mehr brauchbar - Aufruf von  imis_clc2lasso ist nur im Doppelpack mit imis_freelassohdl erlaubt
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void imis_freelassohdl(int i_lashdl);

        // Replace join character
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int imis_inqtextjoker(string i_string);

        /// <summary>
        /// io_text is both input and output: its current contents go to native code and the
        /// replaced text is written back into the same buffer, so its capacity must cover the
        /// longer result.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int imis_textjoker(IntPtr i_sgdhandle, string i_sgdfilename, string i_sgdname, double i_fscale, int i_isn, int i_kattrtext, System.Text.StringBuilder io_text);

        /// <summary>
        /// o_drawingname needs its capacity set before the call.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
            int imis_getdrawingname(IntPtr i_sgdhandle, System.Text.StringBuilder o_drawingname);


    }
}
