using System.Drawing;
using System.Drawing.Drawing2D;
using Fenvero.RoSyVision.Model.Geometry;
using Impl = Fenvero.RoSyVision.Model.Impl.Geometry;

namespace Fenvero.RoSyVision.WinForms.Model.Geometry {
    /// <summary>
    /// Converts between the model geometry and System.Drawing. Model values are narrowed to float;
    /// the model objects made here are the plain Model.Impl classes.
    /// </summary>
    public static class GeometryConverter {
        public static PointF ToPointF(this IPoint point) {
            return new PointF((float)point.X, (float)point.Y);
        }

        public static IPoint ToIPoint(this PointF point) {
            return new Impl.Point(point.X, point.Y);
        }

        public static SizeF ToSizeF(this ISize size) {
            return new SizeF((float)size.Width, (float)size.Height);
        }

        public static RectangleF ToRectangleF(this IRectangle rectangle) {
            return new RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
        }

        public static IRectangle ToIRectangle(this RectangleF rectangle) {
            return new Impl.Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        /// <summary>
        /// The model matrix maps (x, y) to (M11 x + M12 y + OffsetX, M21 x + M22 y + OffsetY), while
        /// System.Drawing multiplies row vectors, so M12 and M21 change places: a matrix that skews
        /// along x (M12 set) stays a skew along x.
        /// </summary>
        public static Matrix ToMatrix(this IMatrix matrix) {
            return new Matrix((float)matrix.M11, (float)matrix.M21, (float)matrix.M12, (float)matrix.M22,
                (float)matrix.OffsetX, (float)matrix.OffsetY);
        }

        /// <summary>
        /// Wraps the given matrix itself, so the result shares it and computes with System.Drawing.
        /// </summary>
        public static IMatrix ToIMatrix(this Matrix matrix) {
            return new MatrixAdapter(matrix);
        }
    }
}
