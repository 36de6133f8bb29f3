/*
 * Managed entry points into the native dib.dll that query a native file handle, for example for
 * image width, height, dpi and counts. Every call uses the cdecl convention, takes that handle as
 * its first argument and returns an int from the native side, while results come back through out
 * parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Fenvero.RoSyVision.Etka.Vellelix.Extern {
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public static class Etk {

        public const int ETK_ANYMASK_C = 0;
        public const int ETK_HOTSPOTMASK_C = 1;
        public const int ETK_BAUTEILMASK_C = 2;
        public const int ETK_VERWEISNRMASK_C = 3;

        [DllImport("dib.dll", EntryPoint = "etk_inqpickmasktyp", CallingConvention = CallingConvention.Cdecl)]
        public static extern int etk_inqpickmasktyp(/* in     */ IntPtr i_sgdfile, /* in     */ int i_arisn, /* out    */ out int o_masktype);

        [DllImport("dib.dll", EntryPoint = "etk_getimginfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern int etk_getimginfo(/* in  */ IntPtr i_sgdfile, /* out */ out int o_imgwidth,
                                                /* out */ out int o_imgheight, /* out */ out int o_dpi, /* out */ out int o_nrhsp);

        /// <summary>
        /// Takes only input arguments, so its int return is the only result the caller gets back.
        /// </summary>
        [DllImport("dib.dll", EntryPoint = "etk_resizhspcirc", CallingConvention = CallingConvention.Cdecl)]
        public static extern int etk_resizhspcirc(/* in  */ IntPtr i_sgdfile, /* in  */ int i_incrad100mm);

        /// <summary>
        /// The byte array is passed as a pointer to the managed buffer, so native writes land in
        /// it; the caller must allocate it before the call.
        /// </summary>
        [DllImport("dib.dll", EntryPoint = "etk_getposnrs", CallingConvention = CallingConvention.Cdecl)]
        public static extern int etk_getposnrs(/* in  */ IntPtr i_sgdfile, 
                                                    /* in  */ int i_maxposnrbyte, 
                                                    /* out */ out int o_nrposnr,
                                                    /* out */ out int o_nrmissposnr,
                                                    /* out */ byte[] o_posnrlst);
    } // class Etk
} // namespace Fenvero.RoSyVision.Etka.Vellelix.Extern
