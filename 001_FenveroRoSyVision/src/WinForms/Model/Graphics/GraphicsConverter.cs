using System.Drawing;
using Fenvero.RoSyVision.Model.Graphics;

namespace Fenvero.RoSyVision.WinForms.Model.Graphics {
    /// <summary>
    /// Converts between the model colours and fonts and System.Drawing.
    /// </summary>
    public static class GraphicsConverter {
        public static Color ToColor(this IColor color) {
            return Color.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// Takes name, size in points, bold and italic; the slant is left to the text's transformation.
        /// </summary>
        public static Font ToFont(this IFont font) {
            FontStyle style = (font.Bold ? FontStyle.Bold : FontStyle.Regular) | (font.Italic ? FontStyle.Italic : FontStyle.Regular);
            return new Font(font.Name, (float)font.Size, style);
        }

        public static IFont ToIFont(this Font font) {
            return new Fenvero.RoSyVision.Model.Impl.Graphics.Font {
                Name = font.Name, Size = font.Size, Bold = font.Bold, Italic = font.Italic
            };
        }
    }
}
