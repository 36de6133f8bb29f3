using System.Collections.Generic;

using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.RoSyVision.Vellelix.Extern;

namespace Fenvero.RoSyVision.Vellelix.Model.Graphics
{
	/// <summary>
	/// Adapts VELLELIX font interfaces to Fenvero.RoSyVision.Model.Graphics.IFont
	/// </summary>
	class FontAdapter : IFont
	{
		#region static fields -----------------------------
		private const int SlantItalic = 1;
		private const int SlantOblique = 2;
		/// <summary>
		/// One slant unit is 15 degrees.
		/// </summary>
		private const int SlantMultiplier = 360 / 24; // 360 degrees / 24
		/// <summary>
		/// Codes above 64 encode negative angles.
		/// </summary>
		private const int SlantNegative = 64; // second half of 360 degrees circle
		private const int BoldThreshold = 2;
		#endregion

		#region static constructor + supporting methods -----------------------------
		private static IDictionary<int, string> DefaultVellelixFontToFontNameMap;
		static FontAdapter ()
		{
			DefaultVellelixFontToFontNameMap = new Dictionary<int, string>();
            // Font ids without an entry fall back to DefaultFont.
            DefaultVellelixFontToFontNameMap[0] = "Courier New";
			DefaultVellelixFontToFontNameMap[1] = "Times New Roman";
			DefaultVellelixFontToFontNameMap[2] = "Helvetica"; 
			DefaultVellelixFontToFontNameMap[4] = "Symbol";
			DefaultVellelixFontToFontNameMap[7] = "New Century Schoolbook";
		}
		#endregion

		private VellelixDef.VELLELIX_TEXTSTYLE_T textStyle;

		private string defaultFont = "";

		/// <summary>
		/// Initializes a new instance of the <see cref="FontAdapter"/> class.
		/// </summary>
		public FontAdapter()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FontAdapter" /> class.
		/// </summary>
		/// <param name="textStyle">The text style.</param>
		public FontAdapter(VellelixDef.VELLELIX_TEXTSTYLE_T textStyle)
		{
			this.textStyle = textStyle;
		}

		#region attributes -----------------------------
		/// <summary>
		/// Gets or sets the text style.
		/// </summary>
		/// <value>The text style.</value>
		public VellelixDef.VELLELIX_TEXTSTYLE_T TextStyle {
			get { return textStyle; }
			set { textStyle = value; }
		}

		/// <inheritdoc />
		public string Name {
			get { return GetFont(textStyle.family); }
			set { throw new System.NotImplementedException(); } // Name will be calculated from family
		}

		/// <inheritdoc />
		public double Size {
			get { return textStyle.size; }
			// The byte cast drops the fraction and wraps values above 255.
			set { textStyle.size = (byte)value; }
		}

		/// <inheritdoc />
		public bool Bold {
			get { return textStyle.weight >= BoldThreshold; }
			// true writes weight 2, false writes 1; any weight of 2 or more reads as bold.
			set { textStyle.weight = (byte)(value ? 2 : 1); }
		}

		/// <inheritdoc />
		public bool Italic {
			get { return textStyle.slant == SlantItalic; }
			set {
				if (value) {
					textStyle.slant = SlantItalic;
				} else if (textStyle.slant == SlantItalic) {
					// Clearing italic only resets the italic code and leaves any other slant code
					// untouched.
					textStyle.slant = 0;
				}
			}
		}

		/// <inheritdoc />
		public double Slant {
			get {
				// Codes 0 to 2, which include italic and oblique, read as an angle of 0.
				if (textStyle.slant <= SlantOblique) {
					return 0d;
				}
				if (textStyle.slant > SlantNegative) {
					// A code of 66 reads as (64 - 66) * 15 = -30 degrees.
					return (SlantNegative - textStyle.slant) * SlantMultiplier;
				}
				// A code of 3 reads as 3 * 15 = 45 degrees.
				return textStyle.slant * SlantMultiplier;
			}
			set {
				if (value < 0d) {
					// -35 degree = 325 degree
					textStyle.slant = (byte)System.Math.Round(SlantNegative - (value % 360) / SlantMultiplier);
				} else { 
					// 45 degrees is stored as code 3; values wrap at 360 before scaling.
					textStyle.slant = (byte)System.Math.Round((value % 360) / SlantMultiplier);
				}
			}
		}

		private IDictionary<int, string> vellelixFontToFontNameMap;
		/// <summary>
		/// Converts font names from VELLELIX to names known by fonts in the computer.
		/// Names for the font files must be the same, otherwise this class does not 
		/// refer the font.
		/// If it does not know the VELLELIX font, it returns DefaultFont.
		/// </summary>
		/// <seealso cref="DefaultFont"/>
		public IDictionary<int, string> VellelixFontToFontNameMap {
			get {
				if (vellelixFontToFontNameMap == null) {
					// Each instance gets its own copy, so edits never change the static defaults.
					vellelixFontToFontNameMap = new Dictionary<int, string>(DefaultVellelixFontToFontNameMap);
				}
				return vellelixFontToFontNameMap;
			}
			set { vellelixFontToFontNameMap = value; }
		}

		/// <summary>
		/// This font will be used, if we have no mapping for the VELLELIX font ID.
		/// Default is the empty string.
		/// </summary>
		/// <value>The default font.</value>
		/// <seealso cref="VellelixFontToFontNameMap"/>
		public string DefaultFont {
			get { return defaultFont; }
			set { defaultFont = value; }
		}
		#endregion

		/// <summary>
		/// Gets the font.
		/// </summary>
		/// <param name="vellelixFontId">The VELLELIX font id.</param>
		/// <returns></returns>
		protected string GetFont(int vellelixFontId)
		{
			string fontName;
			// Unknown ids return DefaultFont, which is an empty string unless set.
			if (!VellelixFontToFontNameMap.TryGetValue(vellelixFontId, out fontName)) {
				fontName = DefaultFont;
			}
			return fontName;
		}
	}
}
