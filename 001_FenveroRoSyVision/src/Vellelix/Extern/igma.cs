/*
 * Cdecl entry points of dib.dll that pick elements near a point and walk from a geometry up to the
 * structures above it; o_collection is a plain IntPtr rather than out, so results land in a
 * collection the caller already holds.
 */
using System;
using System.Runtime.InteropServices;
namespace Fenvero.RoSyVision.Vellelix.Extern
{

    internal static class Igma
    {
        public const int IGMA_TRAVPICKGROUP_C = 0;
        public const int IGMA_TRAVVISIGROUP_C = 1;
        public const int IGMA_TRAVALLGROUP_C = 2;
        public const int IGMA_TRAVVIRTGROUP_C = 3;
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igma_pickelem(IntPtr i_sgdfile, IntPtr i_context, double i_xpos, double i_ypos, double i_eps, int i_ifpickall, int i_ifpickblack, out int o_nrpick, IntPtr o_collection);
        /// <summary>
        /// o_1tstr receives text in its buffer, so its capacity must be set before the call.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int igma_travsupgeo(IntPtr i_sgdfile, IntPtr i_context, IntPtr i_collection, int i_geoisn, int i_ifonly1hier, int i_ifgetallgeo, int i_iftravallstruc, int i_ifgetlockgeo, int i_iftravlockstruc, int i_ifidenttext, IntPtr o_collection, System.Text.StringBuilder o_1tstr);
    }
}
