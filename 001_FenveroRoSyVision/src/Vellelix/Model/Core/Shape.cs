/*
 * Provides a shape whose line width comes from the element's display options and is converted to
 * pixels. Reading LineWidth first calls LoadDisplayOptions and then returns whatever pixel value
 * the InitDisplayOptions override last cached in the lineWidth field.
 */
using System;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.RoSyVision.Vellelix.Extern;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;
using static Fenvero.RoSyVision.Vellelix.Extern.Rst;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix.Model.Core
{
    public class Shape : GeometricElement, IShape
    {
        #region IShape members

        /// <summary>
        /// Pixel width cached by InitDisplayOptions; it stays 0 until a conversion has run.
        /// </summary>
        private double lineWidth;

        /// <summary>
        /// Gets or sets the line width. Width of the line to the pixel.
        /// </summary>
        public double LineWidth
        {
            get
            {
                LoadDisplayOptions();
                return lineWidth;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the bounding rectangle.
        /// </summary>
        public override IRectangle Bounds
        {
            get
            {
                return base.Bounds;
            }
        }

        #endregion

        /// <summary>
        /// The base options are stored first. The width is treated as hundredths of a millimetre,
        /// so 35 becomes 0.35 mm before the document converts it to pixels. When Document is not a
        /// Document, the cached width is left unchanged.
        /// </summary>
        protected override void InitDisplayOptions(uint displayPriority, int rosyColor, int red, int green, int blue,
            int alpha, int style, int dash, int width, int widthdot, int joincap, int limit, int smooth, int locked)
        {
            base.InitDisplayOptions(displayPriority, rosyColor, red, green, blue, alpha, style, dash, width, widthdot,
                                    joincap, limit, smooth, locked);

            var document = Document as Document;
            if (document != null)
            {
                lineWidth = document.ConvertMilimeterToPixel(width/100.0);
            }
        }
    }
}
