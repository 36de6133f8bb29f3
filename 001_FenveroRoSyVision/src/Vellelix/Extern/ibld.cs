using System;
using System.Runtime.InteropServices;

namespace Fenvero.RoSyVision.Vellelix.Extern
{
    //*****************************************************************************
    // FILE            : .../DIB/H/ibld.h
    //*****************************************************************************
    //* ibld_box macro options */
    //* building range : t_pos in i_box                       <-IMPORTANT !! */
    //* (  t_pos.x >= i_box.lower.x && t_pos.x <= i_box.upper.x
    //*  && t_pos.y >= i_box.lower.y && t_pos.y <= i_box.upper.y
    //*   not deeply depend on geometry, use this with geometries with reference coordinates
    //* building range : extent of elements are in i_box
    //*  (  o_ext.lower.x >= i_box.lower.x && o_ext.upper.x <= i_box.upper.x
    //*   && o_ext.lower.y >= i_box.lower.y && o_ext.upper.y <= i_box.upper.y
    //*   may depend  deeply on geometry, use this with polygon geometries */

    //* building range : extent of elements overlaps i_box
    //*  ( o_ext.upper.x >= i_box.lower.x && o_ext.lower.x <= i_box.upper.x
    //*        o_ext.upper.y >= i_box.lower.y && o_ext.lower.y <= i_box.upper.y
    //*   may depend  deeply on geometry, use this with polygon geometries

    internal static class Ibld
    {

        /// <summary>
        /// Callback called from native code with Cdecl; every argument except parameters is passed
        /// by reference. Keep the delegate instance referenced for the whole ibld_box call so it is
        /// not collected while native code holds it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int IBLD_BOXCB_T(ref IntPtr i_sgdfile, ref int i_isn, ref int i_msgopt, IntPtr parameters, ref IntPtr i_acctest, ref IntPtr i_context);

        /// <summary>
        /// i_insideopt picks one of the three building range tests described above. o_elements must
        /// hold at least i_maxnr entries; o_nr reports how many were filled.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ibld_box(IntPtr i_sgdfile, int i_insideopt, [In] ref Clg.CLG_BOX_T i_box, IntPtr i_acctest, IntPtr i_context, int i_msgopt, int i_maxnr, out int o_nr, [Out] int[] o_elements, IntPtr i_collection, IntPtr parameters, IBLD_BOXCB_T i_routine);
    }
}
