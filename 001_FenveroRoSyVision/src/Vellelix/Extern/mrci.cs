using System;
using System.Runtime.InteropServices;

namespace Fenvero.RoSyVision.Vellelix.Extern
{

    /// <summary>
    /// Raster instance opening and queries.
    /// </summary>
    internal static class Mrci
    {
        /// <summary>
        /// Pyramid resampling modes; -1 disables the pyramid.
        /// </summary>
        public const int MRCI_NOPYRAMID_C = -1;
        public const int MRCI_NEARESTNEIGHBOUR_C = 0;
        public const int MRCI_AVERAGE_C = 1;
        public const int MRCI_MEDIAN_C = 2;
        public const int MRCI_MEDIANHELL_C = 3;
        public const int MRCI_PREFERDARK_C = 4;
        /// <summary>
        /// Values run from -1 to 5.
        /// </summary>
        public const int MRCI_NEARESTTOAVG_C = 5;


        // mrci_open : Oeffnet ein Raster MRCI
        //     i_isn      : Isn des Rasters

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern
            IntPtr mrci_open(IntPtr i_file, int i_mrciIsn, int i_ifReadOnly);

        // mrci_close : Schliesst ein Raster MRCI
        //     i_mrci      : instance of mrci
        //     i_ifforce   : TRUE für erzwungenes schliessen de Raster

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern
            void mrci_close(IntPtr i_mrci, int i_ifforce);

        // mrci_isopen : Fragt ab, ob ein Raster geoeffnet ist
        //     i_isn      : Isn des Rasters
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern
            int mrci_isopen(IntPtr i_file, int i_mrciIsn);

        // mrci_inqAll : inquire all data
        //     i_mrciIsn      : Isn des Rasters
        //     i_file        : File pointer


        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern
            int mrci_inqAll(int i_mrciIsn, IntPtr i_file, out int o_breite, out int o_hoehe, out int o_refx, out int o_refy, out int o_attract, out int o_cliplasso, out int o_proxy);

        // mrci_queryInstance : query instance data
        //     i_isn      : Isn des Innstance 
        //     i_file        : File pointer


        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern
            int mrci_queryInstance(int i_isn, IntPtr i_file, out int o_isn, out Clg.CLG_POSITION2D_T o_pos, out Clg.CLG_SLINTRAF_T o_trafo);

    }
}
