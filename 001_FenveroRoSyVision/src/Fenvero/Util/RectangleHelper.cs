using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvero.Util {
    /// <summary>
    /// Conversions of rectangles between float and pixel coordinates.
    /// </summary>
    public static class RectangleHelper {
        /// <summary>
        /// The smallest integer rectangle that holds <paramref name="rectangle"/>.
        /// </summary>
        public static Rectangle ToSurroundingRectangle( RectangleF rectangle ) {
            int left = (int) Math.Floor( rectangle.Left );
            int top = (int) Math.Floor( rectangle.Top );
            return new Rectangle( left, top, (int) Math.Ceiling( rectangle.Right ) - left,
                                  (int) Math.Ceiling( rectangle.Bottom ) - top );
        }

        /// <summary>
        /// The pixel-aligned rectangle that includes <paramref name="rectangle"/>.
        /// </summary>
        public static RectangleF ToIncludingRectangle( this RectangleF rectangle ) {
            return ToSurroundingRectangle( rectangle );
        }

        /// <summary>
        /// The bounding box of the corners of <paramref name="rectangle"/> transformed by
        /// <paramref name="matrix"/>.
        /// </summary>
        public static RectangleF TransformRectangle( RectangleF rectangle, Matrix matrix ) {
            PointF[] corners = {
                new PointF( rectangle.Left, rectangle.Top ), new PointF( rectangle.Right, rectangle.Top ),
                new PointF( rectangle.Right, rectangle.Bottom ), new PointF( rectangle.Left, rectangle.Bottom )
            };
            matrix.TransformPoints( corners );
            float left = corners[0].X, right = corners[0].X, top = corners[0].Y, bottom = corners[0].Y;
            foreach ( PointF corner in corners ) {
                left = Math.Min( left, corner.X );
                right = Math.Max( right, corner.X );
                top = Math.Min( top, corner.Y );
                bottom = Math.Max( bottom, corner.Y );
            }
            return RectangleF.FromLTRB( left, top, right, bottom );
        }
    }
}
