/*
 * Holds the integer record-type codes as named constants, followed by START/END pairs that bound
 * spans of those codes. The spans nest: 2D (40–58) and 3D (59–78) lie inside the primitive span
 * (40–79). That span plus composite geometry (80–89) makes up geometry (40–89), and the composite
 * span (80–91) also takes in the structure codes (90–91).
 */
namespace Fenvero.RoSyVision.Vellelix.Extern {
    /// <summary>
    /// Record-type codes as stored in the file. Several names share a value, such as
    /// VELLELIX_STARTCOMPTYPE_C and VELLELIX_COMPLINETYPE_C, so a switch on these codes cannot list both
    /// names.
    /// </summary>
    internal static class Rectype {
		#region Variables
    
		public const int VA_FREITYPE_C = -1;
		public const int VA_GARBAGETYPE_C = 0;
		/// <summary>
		/// Codes below 40 lie outside every START/END span declared further down.
		/// </summary>
		public const int BTREE_NODEBUCKTYPE_C = 4;
		public const int BTREE_LEAFBUCKTYPE_C = 5;
		public const int VA_FILEHEADERTYPE_C = 10;
		public const int ATTR_TABLETYPE_C = 12;
		public const int ATTR_NAMETABLETYPE_C = 13;
		public const int ATTR_DESCRTYPE_C = 14;
		public const int ATTR_ENUMTYPE_C = 15;
		public const int ATTR_HIERARCHYTYPE_C = 16;
		public const int ATTR_RECTYPE_C = 17;
		public const int VELLELIX_QTHEADTYPE_C = 20;
		public const int VELLELIX_QTBUCKTYPE_C = 21;
		public const int VELLELIX_QTPOSTREETYPE_C = 22;
		public const int VELLELIX_CBIMHEADTPE_C = 23;
		public const int VELLELIX_CBIMADRTABTYPE_C = 24;
		public const int VELLELIX_CBIMTILETYPE_C = 25;
		public const int VELLELIX_MRCIHEADTYPE_C = 26;
		public const int VELLELIX_FILEHEADTYPE_C = 30;
		/// <summary>
		/// Each X variant is its plain counterpart plus 3, e.g. 0DIMAVR 34 and 0DIMAVRX 37.
		/// </summary>
		public const int VELLELIX_0DIMAVRTYPE_C = 34;
		public const int VELLELIX_1DIMAVRTYPE_C = 35;
		public const int VELLELIX_2DIMAVRTYPE_C = 36;
		public const int VELLELIX_0DIMAVRXTYPE_C = 37;
		public const int VELLELIX_1DIMAVRXTYPE_C = 38;
		public const int VELLELIX_2DIMAVRXTYPE_C = 39;
		/// <summary>
		/// 2D geometry codes; each 3D code below is its 2D counterpart plus 20, e.g. POINT2D 40 and
		/// POINT3D 60, SYMREF2D 58 and SYMREF3D 78.
		/// </summary>
		public const int VELLELIX_POINT2DTYPE_C = 40;
		public const int VELLELIX_HSYM2DTYPE_C = 41;
		public const int VELLELIX_POLYLINE2DTYPE_C = 45;
		public const int VELLELIX_CIRCARC2DTYPE_C = 46;
		public const int VELLELIX_ELLIARC2DTYPE_C = 47;
		public const int VELLELIX_CUBSPLINE2DTYPE_C = 48;
		public const int VELLELIX_LASSO2DTYPE_C = 50;
		public const int VELLELIX_ELLISEG2DTYPE_C = 51;
		public const int VELLELIX_BOX2DTYPE_C = 52;
		public const int VELLELIX_TEXTLINE2DTYPE_C = 55;
		public const int VELLELIX_TEXTBLOCK2DTYPE_C = 56;
		public const int VELLELIX_SYMREF2DTYPE_C = 58;
		/// <summary>
		/// No code is listed at 59, though START3D begins there, so the 3D span opens one below its
		/// first code, POINT3D 60.
		/// </summary>
		public const int VELLELIX_POINT3DTYPE_C = 60;
		public const int VELLELIX_HSYM3DTYPE_C = 61;
		public const int VELLELIX_POLYLINE3DTYPE_C = 65;
		public const int VELLELIX_CIRCARC3DTYPE_C = 66;
		public const int VELLELIX_ELLIARC3DTYPE_C = 67;
		public const int VELLELIX_CUBSPLINE3DTYPE_C = 68;
		public const int VELLELIX_LASSO3DTYPE_C = 70;
		public const int VELLELIX_ELLISEG3DTYPE_C = 71;
		public const int VELLELIX_BOX3DTYPE_C = 72;
		public const int VELLELIX_TEXTLINE3DTYPE_C = 75;
		public const int VELLELIX_TEXTBLOCK3DTYPE_C = 76;
		public const int VELLELIX_SYMREF3DTYPE_C = 78;
		/// <summary>
		/// Composite geometry codes run 80–89 with 86 unassigned, and 89 equals ENDCOMPGEO.
		/// </summary>
		public const int VELLELIX_COMPLINETYPE_C = 80;
		public const int VELLELIX_CONNECTAREAXTYPE_C = 81;
		public const int VELLELIX_SIMPLEAREATYPE_C = 82;
		public const int VELLELIX_CONNECTAREATYPE_C = 83;
		public const int VELLELIX_COMPAREATYPE_C = 84;
		public const int VELLELIX_SEGMENTTYPE_C = 85;
		public const int VELLELIX_QTINVOKETYPE_C = 87;
		public const int VELLELIX_CVIMRECTYPE_C = 88;
		public const int VELLELIX_MRCIINVOKETYPE_C = 89;
		/// <summary>
		/// The structure codes 90 and 91 end both the composite span and the structure span, since
		/// ENDCOMP and ENDSTRUC are both 91.
		/// </summary>
		public const int VELLELIX_SETTYPE_C = 90;
		public const int VELLELIX_SEQUENZTYPE_C = 91;
		/// <summary>
		/// 99 and 101, like the codes from 1080 upward, lie above every END bound, so they belong
		/// to no span defined here.
		/// </summary>
		public const int VA_BULKDATATYPE_C = 99;
		public const int VELLELIX_APPLRECTYPE_C = 101;
		public const int VELLELIX_CVIMGRAYTPE_C = 1080;
		public const int VELLELIX_CVIMCOLTPE_C = 1081;
		public const int VELLELIX_MRCITRUCOLTPE_C = 1085;
		public const int VELLELIX_MRCIPALTPE_C = 1086;
		public const int VELLELIX_MRCIGREYTPE_C = 1087;
		public const int VELLELIX_MRCITILEMGRTYPE_C = 1260;
		public const int VELLELIX_MRCITILEADRTYPE_C = 1261;
		public const int VELLELIX_MRCITILETYPE_C = 1262;
		public const int VELLELIX_MRCIPALETTE_C = 1263;
		/// <summary>
		/// Each END value equals the highest code listed in its span, e.g. END2D 58 is SYMREF2D, so
		/// a new 2D code of 59 would sit inside the 3D span.
		/// </summary>
		public const int VELLELIX_STARTCOMPTYPE_C = 80;
		public const int VELLELIX_ENDCOMPTYPE_C = 91;
		public const int VELLELIX_STARTSTRUCTYPE_C = 90;
		public const int VELLELIX_ENDSTRUCTYPE_C = 91;
		public const int VELLELIX_STARTCOMPGEOTYPE_C = 80;
		public const int VELLELIX_ENDCOMPGEOTYPE_C = 89;
		public const int VELLELIX_STARTGEOTYPE_C = 40;
		public const int VELLELIX_ENDGEOTYPE_C = 89;
		public const int VELLELIX_STARTPRIMTYPE_C = 40;
		public const int VELLELIX_ENDPRIMTYPE_C = 79;
		public const int VELLELIX_START2DTYPE_C = 40;
		public const int VELLELIX_END2DTYPE_C = 58;
		public const int VELLELIX_START3DTYPE_C = 59;
		public const int VELLELIX_END3DTYPE_C = 78;
	
        #endregion
    }
}
