using System;
using System.Runtime.InteropServices;

namespace Fenvero.RoSyVision.Vellelix.Extern
{
    /// <summary>
    /// Collection entry points; a handle from icol_create must be released with icol_delete.
    /// </summary>
    internal static class Icol
    {
        /// <summary>
        /// Collection types passed as i_type to icol_create.
        /// </summary>
        public const int ICOL_ISNTYPE_C = 0;
        public const int ICOL_FILE_C = 1;                 /* file pointer operations are inkluded */
        public const int ICOL_ATTR_C = 2;                 /* special file, attribute table operations are inkluded */
        public const int ICOL_VOID_C = 3;               //* void collection grows automatically */
        public const int ICOL_SIMULATTR_C = 4;          //* simultaneous pool + attr_table constr. possible */
        public const int ICOL_MULTI_C = 5;               //* multiple access */

        /// <summary>
        /// Collection type of a plain element collection (the same value as ICOL_ISNTYPE_C).
        /// </summary>
        public enum IcolType
        {
            IO_GENERIC = 0,
        }

        /// <summary>
        /// Sort type passed as i_subkey to icol_create; entries come back in insertion order, or by
        /// the user key set with icol_userkey.
        /// </summary>
        public enum IcolSortType
        {
            ICOL_SG = 0,
        }

        /// <summary>
        /// Negative key positions select special subkeys rather than an offset.
        /// </summary>
        public const int ICOL_VOIDSUBKEYPOS_C = -20;              //* second key pos of collection of type ICOL_VOID */
        public const int ICOL_SEQUSUBKEYPOS_C = -4;               //* sequential pool instance key */

        /// <summary>
        /// Subkey range options.
        /// </summary>
        public const int ICOL_ASIS_C = 0;                         //* use size of collection */
        public const int ICOL_POSITIV_C = 1;                      //* subkey range is positiv (#Class[cl_set_bounds]) */
        public const int ICOL_NEGATIV_C = 2;                      //* same as ICOL_POSITIV_C with droping negative values */
        public const int ICOL_ANY_C = 3;                      //* use size of collection (song) */

        /// <summary>
        /// o_collection is valid only when the call returns success; pair each created handle with
        /// exactly one icol_delete.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_create(int i_type, IntPtr i_sgdfile, int i_individualbirth, int i_sequence, int i_subkey, int i_lenuserdaten, IntPtr i_attrident, int i_ifbig, out IntPtr o_collection);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_delete(IntPtr i_collection);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_reset(IntPtr i_collection, bool i_ifdropsecondkey);

        /// <summary>
        /// Iterates entries; o_attr and o_usrinfo are raw buffers that the caller provides, sized
        /// to match the collection's user data length.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_next(IntPtr i_collection, out IntPtr o_sgdfile, out int o_isn, out int o_subkey, IntPtr o_attr, out IntPtr o_file, /*OPTIONAL*/out int o_scndkey, IntPtr o_usrinfo);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_findasc(IntPtr i_collection);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_sequkey(IntPtr i_collection);

        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_userkey(IntPtr i_collection, int i_offset, int i_nullsupress);

        /// <summary>
        /// Number of entries currently held in the collection.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_inq_nrentries(IntPtr i_collection, out int o_nrentries);

        /// <summary>
        /// Adds one element number to the collection; i_userdaten points to user data of the length
        /// given at creation.
        /// </summary>
        [DllImport("dib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int icol_sginsertisn(IntPtr i_collection, int i_isn, IntPtr i_userdaten, int i_msgopt);

    }
}
