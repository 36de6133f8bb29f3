using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.RoSyVision.Vellelix.Extern;

namespace Fenvero.RoSyVision.Vellelix.Model.Graphics
{
	/// <summary>
	/// Converter for Vellelix text style to IFont.
	/// </summary>
	class GraphicsConverter
	{
		/// <summary>
		/// Creates a new IFont.
		/// </summary>
		/// <param name="textStyle">The text style.</param>
		/// <returns></returns>
		public static IFont ToIFont(VellelixDef.VELLELIX_TEXTSTYLE_T textStyle)
		{
			return new FontAdapter(textStyle);
		}

		/// <summary>
		/// Converts IFont to Vellelix Text Options.
		/// </summary>
		/// <param name="font">The font.</param>
		/// <returns></returns>
		/// <exception cref="System.NotImplementedException">IFont must be a FontAdapter.</exception>
		public static VellelixDef.VELLELIX_TEXTSTYLE_T ToVellelixTextOptions(IFont font)
		{
			if (font is FontAdapter) {
				// Returns the adapter's style struct as a value, so changes to the result do not
				// affect the font.
				return ((FontAdapter)font).TextStyle;
			}
			// Only fonts created by this library's adapter can be converted back.
			throw new System.NotImplementedException();
		}
	}
}
