#pragma warning disable CS0108
namespace Fenvero.RoSyVision.Vellelix.Extern {
  using System;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.Reflection;
  using System.Security;

  [Obfuscation(Feature="renaming", ApplyToMembers=true)]
  public static class VellelixDef {
    /* Unmanaged structures and enumerations */

    public enum VELLELIX_DISP_T {
      
      /// <summary>
      /// Marshaled as its underlying int for vellelix_open's i_disp, so these numeric values must stay
      /// as they are.
      /// </summary>
      vellelix_old_e = 0,
      
      vellelix_new_e = 1,
      
      vellelix_unknown_e = 2,
      
      vellelix_scratch_e = 3,
      
      vellelix_open_e = 4,

      vellelix_current_e = 5,
    }

    /// <summary>
    /// Passed to vellelix_open as i_type and marshaled as its underlying int.
    /// </summary>
    public enum VELLELIX_FILETYP_T {
      
      vellelix_geo_e = 0,
      
      vellelix_archiv_e = 1,
      
      vellelix_sequ_e = 2,
      
      vellelix_arbitrary_e = 3,
      
      vellelix_font_e = 4,
    }
    
    /// <summary>
    /// Element type codes returned by igsl_inqtypdiscrim. The kinds a drawing holds reuse the
    /// record-type codes of Rectype (POINT2D 40, POLYLINE2D 45, ELLIARC2D 47, TEXTLINE2D 55,
    /// SIMPLEAREA 82, CONNECTAREA 83, COMPAREA 84, QTINVOKE 87, MRCIINVOKE 89); the other members
    /// only need distinct values. The stand-in library (stubs/dib/dib.c) returns the same numbers.
    /// </summary>
    public enum VELLELIX_VELLELIX_TYPES {

      VELLELIX_DOT = 40,

      VELLELIX_POLYLINE = 45,

      VELLELIX_TEXTLINE = 55,

      VELLELIX_ELLARC = 47,

      VELLELIX_ZGDIMAGE = 87,

      VELLELIX_MRIMAGE = 89,

      /// <summary>
      /// Simple area: one loop.
      /// </summary>
      VELLELIX_POLYGON = 82,

      VELLELIX_OLD_POLYGON = 81,

      /// <summary>
      /// Connected area: an outer loop and its holes.
      /// </summary>
      VELLELIX_CONTUR_LINES = 83,

      /// <summary>
      /// Compound area: several loops.
      /// </summary>
      VELLELIX_POLYGON_GROUP = 84,

      VELLELIX_POINTARROW = 41,

      VELLELIX_BASICARROW = 58,

      VELLELIX_82_POLYGON = 50,

      VELLELIX_OBSOLETE2 = 52,

      VELLELIX_ELLIPSE = 51,
    }

    /// <summary>
    /// Collection types for icol_create beyond Icol.IcolType. A file collection starts out holding
    /// every element of the drawing in file order.
    /// </summary>
    public enum VELLELIX_ISN_COLLECTION_TYPES {

      ISN_FILE_COLLECTION = 1,
    }

    /// <summary>
    /// Packs all text options into one 32-bit word. From bit 0 upward: gravity (4 bits), wrap,
    /// align and dir (2 bits each), eleven 1-bit flags in bits 10 to 20, and filler in bits 21 to
    /// 31.
    /// </summary>
    public struct VELLELIX_TEXTOPTIONS_T {
      
      public UInt32 bitvector;

      /// <summary>
      /// Extracts length bits starting at position. For example, position 4 and length 2 give mask
      /// 3, so a bitvector of 0x30 reads as 3. length must stay between 1 and 31, because C#
      /// reduces 1U &lt;&lt; 32 to 1U &lt;&lt; 0, which makes the mask 0.
      /// </summary>
      private UInt32 Get(int position, int length) {
        UInt32 mask = (1U << length) - 1;
        return (this.bitvector >> position) & mask;
      }

      /// <summary>
      /// Values wider than the field are silently truncated, so setting gravity to 17 stores 1.
      /// Bits outside the field are left unchanged.
      /// </summary>
      private void Set(int position, int length, UInt32 value) {
        UInt32 mask = (1U << length) - 1;
        value = value & mask;
        value = value << position;
        mask = mask << position;
        this.bitvector = this.bitvector & ~mask;
        this.bitvector = this.bitvector | value;
      }

      /// <summary>
      /// gravity holds 0 to 15. wrap, align and dir hold 0 to 3, and the single-bit properties hold
      /// 0 or 1.
      /// </summary>
      public UInt32 gravity { get { return this.Get(0, 4); } set { this.Set(0, 4, value); } }
      public UInt32 wrap { get { return this.Get(4, 2); } set { this.Set(4, 2, value); } }
      public UInt32 align { get { return this.Get(6, 2); } set { this.Set(6, 2, value); } }
      public UInt32 dir { get { return this.Get(8, 2 ); } set { this.Set(8, 2, value); } }
      public UInt32 fixedsize { get { return this.Get(10, 1); } set { this.Set(10, 1, value); } }
      public UInt32 opaque { get { return this.Get(11, 1); } set { this.Set(11, 1, value); } }
      public UInt32 textbox { get { return this.Get(12, 1); } set { this.Set(12, 1, value); } }
      public UInt32 flurnum { get { return this.Get(13, 1); } set { this.Set(13, 1, value); } }
      public UInt32 left { get { return this.Get(14, 1); } set { this.Set(14, 1, value); } }
      public UInt32 right { get { return this.Get(15, 1); } set { this.Set(15, 1, value); } }
      public UInt32 lower { get { return this.Get(16, 1); } set { this.Set(16, 1, value); } }
      public UInt32 upper { get { return this.Get(17, 1); } set { this.Set(17, 1, value); } }
      public UInt32 doubl { get { return this.Get(18, 1); } set { this.Set(18, 1, value); } }
      public UInt32 halo { get { return this.Get(19, 1); } set { this.Set(19, 1, value); } }
      public UInt32 reftext { get { return this.Get(20, 1); } set { this.Set(20, 1, value); } }
      public UInt32 filler { get { return this.Get(21, 11); } set { this.Set(21, 11, value); } }
    }
    
    /// <summary>
    /// Each field is one byte, so every value must be in the range 0 to 255.
    /// </summary>
    public struct VELLELIX_TEXTSTYLE_T {
      
      public byte family;
      
      public byte size;
      
      public byte weight;
      
      public byte slant;
    }

    /// <summary>
    /// Must stay a const to be usable in DllImport. Clg repeats the same name as a literal, so
    /// change both together.
    /// </summary>
    public const String VellelixDllName = "dib.dll";

    public const String VCrunTimeDllName = "vcruntime140.dll";

    /// <summary>
    /// Each VELLELIX_MSG constant is a single bit from 1 to 128, so they combine with OR. For example,
    /// VELLELIX_MSGPRE_C | VELLELIX_MSGPOST_C = 17.
    /// </summary>
    public const int VELLELIX_MSGPRE_C = 1;
    
    public const int VELLELIX_MSGDIRECTPRE_C = 2;
    
    public const int VELLELIX_MSGPRIMPRE_C = 4;
    
    public const int VELLELIX_MSGALLPRE_C = 8;
    
    public const int VELLELIX_MSGPOST_C = 16;
    
    public const int VELLELIX_MSGDIRECTPOST_C = 32;
    
    public const int VELLELIX_MSGPRIMPOST_C = 64;
    
    public const int VELLELIX_MSGALLPOST_C = 128;
    
    /// <summary>
    /// Nine codes, numbered 0 to 8.
    /// </summary>
    public const int VELLELIX_TLO_C = 0;
    
    public const int VELLELIX_TMO_C = 1;
    
    public const int VELLELIX_TRO_C = 2;
    
    public const int VELLELIX_TLM_C = 3;
    
    public const int VELLELIX_TMM_C = 4;
    
    public const int VELLELIX_TRM_C = 5;
    
    public const int VELLELIX_TLU_C = 6;
    
    public const int VELLELIX_TMU_C = 7;
    
    public const int VELLELIX_TRU_C = 8;

    public const int VELLELIX_TEXTCLIP_C = 0;
    
    public const int VELLELIX_WORDWRAP_C = 1;
    
    public const int VELLELIX_CHARWRAP_C = 2;
    
    public const int VELLELIX_TEXTLEFT_C = 0;
    
    public const int VELLELIX_TEXTCENTERED_C = 1;
    
    public const int VELLELIX_TEXTRIGHT_C = 2;
    
    public const int VELLELIX_TEXTJUSTIFIED_C = 3;
    
    public const int VELLELIX_LEFTTORIGHT_C = 0;
    
    public const int VELLELIX_TOPDOWN_C = 1;
    
    public const int VELLELIX_COURIERFAM_C = 0;
    
    public const int VELLELIX_TIMESFAM_C = 1;
    
    public const int VELLELIX_HELVETICAFAM_C = 2;
    
    public const int VELLELIX_SYMBOLFAM_C = 4;
    
    public const int VELLELIX_NEWCENFAM_C = 7;
    
    public const int VELLELIX_DIN6776BVFAM_C = 135;
    
    /// <summary>
    /// The ZGD flags occupy bits 4 to 11, and ZGD_ZLEVEL_C = 15 covers exactly bits 0 to 3, which
    /// no flag uses. A flag can therefore be ORed with a value in that range, for example 512 | 6 =
    /// 518.
    /// </summary>
    public const int ZGD_WRITE2TEMP_C = 256;
    
    public const int ZGD_USEGZIPEXT_C = 512;
    
    public const int ZGD_DOUNLINK_C = 1024;
    
    public const int ZGD_MAKEUNIQUE_C = 2048;
    
    public const int ZGD_ZFILTERED_C = 16;
    
    public const int ZGD_ZHUFFMAN_C = 32;
    
    public const int ZGD_ZRLEONLY_C = 64;
    
    public const int ZGD_DELSGD_C = 128;
    
    public const int ZGD_ZLEVEL_C = 15;
    
    public const int VELLELIX_MAXTEXTLENGTH_C = 1024;
    
    /* Requests to code file dib.dll */
    [DllImportAttribute(VellelixDllName, EntryPoint="vellelix_open", CallingConvention = CallingConvention.Cdecl)]
    internal extern static int vellelix_open(
      String i_filnam, 
      VELLELIX_DISP_T i_disp, 
      VELLELIX_FILETYP_T i_type, 
      int i_ifrdonly, 
      ref Clg.CLG_BOX_T io_wdw, 
      ref System.IntPtr o_handle);

    /// <summary>
    /// Pass the handle that vellelix_open wrote to o_handle.
    /// </summary>
    [DllImportAttribute(VellelixDllName, EntryPoint = "vellelix_close", CallingConvention = CallingConvention.Cdecl)]
    internal extern static int vellelix_close(IntPtr i_handle);

    /// <summary>
    /// Both boxes are out parameters and are filled by the native call.
    /// </summary>
    [DllImportAttribute(VellelixDllName, EntryPoint = "vellelix_inqboxes", CallingConvention = CallingConvention.Cdecl)]
    internal extern static int vellelix_inqboxes(IntPtr i_sgdhandle, out Clg.CLG_BOX_T o_asisbox, out Clg.CLG_BOX_T o_assetbox);

    [DllImportAttribute(VellelixDllName, EntryPoint = "vellelix_inqbmst", CallingConvention = CallingConvention.Cdecl)]
    internal extern static int vellelix_inqbmst(IntPtr i_sgdhandle, out double o_bmst);

    /// <summary>
    /// Strings are marshaled as ANSI by default. The StringBuilder is passed as a buffer sized to
    /// its capacity, so give it at least i_resultsize characters of capacity.
    /// </summary>
    [DllImportAttribute(VellelixDllName, EntryPoint = "vellelix_gzuncompress", CallingConvention = CallingConvention.Cdecl)]
    internal extern static int vellelix_gzuncompress(String i_zgdfile, int i_modeflags, int i_resultsize, System.Text.StringBuilder o_resultname);

    /// <summary>
    /// The same buffer rule as vellelix_gzuncompress applies to o_resultname and i_resultsize.
    /// </summary>
    [DllImportAttribute(VellelixDllName, EntryPoint = "vellelix_gzcompress", CallingConvention = CallingConvention.Cdecl)]
    internal extern static int vellelix_gzcompress(String i_insgdfile, String i_outzgdfile, int i_modeflags, int i_resultsize, System.Text.StringBuilder o_resultname);

  }
}
#pragma warning restore CS0108
