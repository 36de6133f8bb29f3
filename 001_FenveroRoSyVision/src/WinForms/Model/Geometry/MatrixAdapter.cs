using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.Util;
using Impl = Fenvero.RoSyVision.Model.Impl.Geometry;

namespace Fenvero.RoSyVision.WinForms.Model.Geometry {
    /// <summary>
    /// Wraps a System.Drawing matrix and computes in its order: every matrix, scale, rotation or
    /// skew added with Multiply, Append, Scale, Rotate or Skew acts before this transformation
    /// (MatrixOrder.Prepend). So the view transformation multiplied by an image's placement gives
    /// image to screen, and Scale leaves the offsets alone. Angles are in degrees.
    /// </summary>
    internal class MatrixAdapter : IMatrix {
        private Matrix matrix;

        /// <summary>
        /// Creates the identity.
        /// </summary>
        public MatrixAdapter() : this(new Matrix()) {
        }

        public MatrixAdapter(Matrix matrix) {
            this.matrix = matrix;
        }

        public double M11 {
            get { return matrix.Elements[0]; }
            set { SetElement(0, value); }
        }

        /// <summary>
        /// The factor of y in the new x, which System.Drawing keeps as its M21.
        /// </summary>
        public double M12 {
            get { return matrix.Elements[2]; }
            set { SetElement(2, value); }
        }

        public double M21 {
            get { return matrix.Elements[1]; }
            set { SetElement(1, value); }
        }

        public double M22 {
            get { return matrix.Elements[3]; }
            set { SetElement(3, value); }
        }

        public double OffsetX {
            get { return matrix.Elements[4]; }
            set { SetElement(4, value); }
        }

        public double OffsetY {
            get { return matrix.Elements[5]; }
            set { SetElement(5, value); }
        }

        private void SetElement(int index, double value) {
            float[] e = matrix.Elements;
            e[index] = (float)value;
            matrix = new Matrix(e[0], e[1], e[2], e[3], e[4], e[5]);
        }

        public void Invert() {
            matrix.Invert();
        }

        /// <summary>
        /// Returns a new matrix that applies <paramref name="other"/> first and then this one.
        /// </summary>
        public IMatrix Multiply(IMatrix other) {
            Matrix result = matrix.Clone();
            result.Multiply(other.ToMatrix());
            return new MatrixAdapter(result);
        }

        public void Append(IMatrix other) {
            matrix.Multiply(other.ToMatrix());
        }

        public void Scale(double scaleX, double scaleY) {
            matrix.Scale((float)scaleX, (float)scaleY);
        }

        public void Rotate(double angle) {
            matrix.Rotate((float)angle);
        }

        /// <summary>
        /// Shears by the tangents of the two angles in degrees, like the Vellelix matrix.
        /// </summary>
        public void Skew(double skewX, double skewY) {
            matrix.Shear((float)Math.Tan(skewX % 360.0 * Math.PI / 180.0), (float)Math.Tan(skewY % 360.0 * Math.PI / 180.0));
        }

        public IPoint Transform(IPoint point) {
            PointF[] points = { point.ToPointF() };
            matrix.TransformPoints(points);
            return points[0].ToIPoint();
        }

        public IVector Transform(IVector vector) {
            PointF[] vectors = { new PointF((float)vector.X, (float)vector.Y) };
            matrix.TransformVectors(vectors);
            return new Impl.Vector(vectors[0].X, vectors[0].Y);
        }

        public IRectangle Transform(IRectangle rectangle) {
            return RectangleHelper.TransformRectangle(rectangle.ToRectangleF(), matrix).ToIRectangle();
        }

        public object Clone() {
            return new MatrixAdapter(matrix.Clone());
        }
    }
}
