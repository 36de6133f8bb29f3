/*
 * Cdecl entry points of dib.dll for opening a qt element by isn, querying its size and placement,
 * rendering it into a bitmap descriptor and closing it. qt_open receives o_qtdescr as a plain
 * IntPtr, so the descriptor memory comes from the caller and is then handed on to qt_inqall,
 * qt_tobm and qt_close.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenvero.RoSyVision.Vellelix.Extern
{
    internal static class Qt
    {

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int qt_inqall(int i_qtisn, IntPtr i_file, IntPtr i_qtdescr, out int o_breite, out int o_hoehe, out int o_refx, out int o_refy, out int o_attract, out int o_cliplasso, out int o_proxy);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int qt_queryinstance(int i_isn, IntPtr i_file, out int o_isn, out Clg.CLG_POSITION2D_T o_pos, out Clg.CLG_SLINTRAF_T o_trafo);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr qt_ifopen(IntPtr i_sgdfile, int i_isn);


        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int qt_open(IntPtr i_file, int i_id, int i_wrtoption, IntPtr o_qtdescr);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int qt_close(IntPtr i_qtdescr);

        /// <summary>
        /// The bitmap descriptor, box and transformation are passed by reference, so native code
        /// sees pointers to the caller's structs.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int qt_tobm(IntPtr i_qtdescr, ref Bm.BM_DESCR_T i_bmdescr, ref Rst.RST_BOX_T i_boxin, int i_shiftx, int i_shifty, ref Clg.CLG_SLINTRAF_T i_tramat, float i_accuracy);


    }
}
