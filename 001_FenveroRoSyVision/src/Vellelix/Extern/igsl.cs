/*
 * Cdecl entry points of dib.dll that read data of a single element from an open drawing handle by
 * isn: display options, type, end ids, vertices, position, extent, and text contents, style and
 * scale.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenvero.RoSyVision.Vellelix.Extern
{
    internal static class Igsl
    {
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_inqdispopt(IntPtr i_sgdhandle, int i_isn, out int o_dispprio, out int o_dispopts);

        /// <summary>
        /// Unlike igsl_getpolylinecoo2d, no capacity is passed here, so o_vtx must be allocated
        /// large enough before the call; o_numvtx reports the count.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_getelliarccoo2d(IntPtr i_sgdhandle,int i_isn,out int o_numvtx,[Out] Clg.CLG_POSITION2D_T[] o_vtx);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_getgeo1endids(IntPtr i_sgdhandle, int i_isn, out int o_start, out int o_end);

        /// <summary>
        /// i_maxvtx bounds how many positions native code may write into o_vtx, so it should not
        /// exceed the array length.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_getpolylinecoo2d(IntPtr i_sgdhandle, int i_isn, int i_maxvtx, out int o_numvtx, [Out] Clg.CLG_POSITION2D_T[] o_vtx);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_inqtypdiscrim(IntPtr i_sgdhandle, int i_isn, out int o_typ, out int o_discr);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_inqpos2d(IntPtr i_sgdhandle, int i_isnall, out Clg.CLG_POSITION2D_T o_vtx);

        /// <summary>
        /// The text arrives in the StringBuilder's buffer, so its capacity must be set beforehand.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_inqtextcontents(IntPtr i_sgdhandle, int i_id, System.Text.StringBuilder o_text);

        /// <summary>
        /// One call yields four structs through out parameters: style, placement options, alignment
        /// and character-up vector.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_inqtextlineopt(IntPtr i_sgdhandle, int i_id, out VellelixDef.VELLELIX_TEXTSTYLE_T o_style, out VellelixDef.VELLELIX_TEXTOPTIONS_T o_posopt, out Clg.CLG_POSITION2D_T o_align, out Clg.CLG_POSITION2D_T o_charup);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_inqtextscale(IntPtr i_sgdhandle, int i_id, out float o_scale);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igsl_inqext(IntPtr i_handle, int i_id, out Clg.CLG_BOX_T o_box);

    }
}
