using System;

namespace Fenvero.RoSyVision.Vellelix.Extern {
    /// <summary>
    /// Represents the wrapper for structures regarding memory blocks of the vellelix dll.
    /// </summary>
    internal static class Bm {
        //comment: the definition of a descriptor for describing a priority memory block.
        #region Structs, Enums, Constants

        /// <summary>
        /// Defines descriptor for description of a priority memory block.
        /// </summary>
        public struct BM_DESCR_T
        {
            /// <summary>
            /// Start address of the addressed block
            /// </summary>
            public IntPtr loc;            
            
            /// <summary>
            /// Sifft till Startadresse (negativ bzw. hexorientiert); defines negative shift (or hexorientation) to start address
            /// </summary>
            public int firstoff;         

            /// <summary>
            /// Adr-Diff. -> 0; definition is present but not set yet
            /// </summary>
            public int adrdifline;       
            
            /// <summary>
            /// Number of lines to handle
            /// </summary>
            public int nrline;          
            
            /// <summary>
            /// Number of columns to handle
            /// </summary>
            public int nrcol;         

            /// <summary>
            /// start address
            /// </summary>
            public IntPtr start;          

            /// <summary>
            /// length in bytes or 0 if unknown
            /// </summary>
            public UInt32 memsize;         
        } // struct BM_DESCR_T
        #endregion
    } // class Bm
} // namespace Fenvero.RoSyVision.Vellelix.Extern
