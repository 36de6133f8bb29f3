/*
 * Implements the matrix interface over one native affine transformation, made of a linear part a
 * and a translation t. All reads and in-place edits go to that single struct field, and the
 * transform methods pass it by reference to the native routines. Append, Scale, Rotate and Skew
 * build a second matrix, combine it through clg_multsaff and replace the field with the product.
 * Multiply computes the same product but leaves this instance unchanged.
 */
using System;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;

namespace Fenvero.RoSyVision.Vellelix.Model.Geometry
{
    internal class MatrixAdapter : IMatrix
    {
        /// <summary>
        /// Held by value, so Clone and the AffineTransformation getter hand out copies that later
        /// edits here do not affect.
        /// </summary>
        private CLG_SAFFTRAF_T affineTransformation;

        #region Constructors

        /// <summary>
        /// Creates a neutral transformation.
        /// </summary>
        public MatrixAdapter()
        {
            // The struct fields start at zero, so setting the diagonal gives the identity with no
            // translation.
            M11 = 1;
            M22 = 1;
        }

        public MatrixAdapter(CLG_SAFFTRAF_T affineTransformation)
        {
            this.affineTransformation = affineTransformation;
        }

        public MatrixAdapter(CLG_SLINTRAF_T linearTransformation, CLG_POSITION2D_T position)
        {
            LinearTransformation = linearTransformation;
            Position = position;
        }

        #endregion

        #region Properties

        public CLG_SAFFTRAF_T AffineTransformation
        {
            get { return affineTransformation; }
            set { affineTransformation = value; }
        }

        #endregion

        #region IMatrix members

        public CLG_POSITION2D_T Position
        {
            get { return affineTransformation.t; }
            set { affineTransformation.t = value; }
        }

        public CLG_SLINTRAF_T LinearTransformation
        {
            get { return affineTransformation.a; }
            set { affineTransformation.a = value; }
        }

        public double M11
        {
            // Getters read through the struct-returning properties, but setters write the field
            // path directly. Assigning a member of a struct returned by a property would not
            // change the stored transformation.
            get { return LinearTransformation.a11; }
            set { affineTransformation.a.a11 = value; }
        }

        public double M12
        {
            get { return LinearTransformation.a12; }
            set { affineTransformation.a.a12 = value; }
        }

        public double M21
        {
            get { return LinearTransformation.a21; }
            set { affineTransformation.a.a21 = value; }
        }

        public double M22
        {
            get { return LinearTransformation.a22; }
            set { affineTransformation.a.a22 = value; }
        }

        public double OffsetX
        {
            get { return Position.x; }
            set { affineTransformation.t.x = value; }
        }

        public double OffsetY
        {
            get { return Position.y; }
            set { affineTransformation.t.y = value; }
        }

        public IPoint Transform(IPoint position)
        {
            double x;
            double y;
            // Applies both the linear part and the translation.
            Clg.clg_applysaff(ref affineTransformation, position.X, position.Y, out x, out y);
            return VellelixGeometryFactory.Instance.CreateIPoint(x, y);
        }

        public IVector Transform(IVector vector)
        {
            double x;
            double y;
            // Vectors use only the linear part, so the translation does not move them.
            Clg.clg_applyslintraf(ref affineTransformation.a, vector.X, vector.Y, out x, out y);
            return VellelixGeometryFactory.Instance.CreateIVector(x, y);
        }

        public IRectangle Transform(IRectangle rectangle)
        {
            // Works on a local copy of the box and passes a zero position alongside it. The given
            // rectangle is not modified, and the native result is wrapped as a new adapter.
            CLG_BOX_T box = GeometryConverter.ToClgBox(rectangle);
            CLG_POSITION2D_T t = new CLG_POSITION2D_T();
            Clg.clg_minibox(ref box, ref t, ref affineTransformation.a, ref affineTransformation.t, out box);
            return GeometryConverter.ToIRectangle(box);
        }

        public void Append(IMatrix matrix)
        {
            CLG_SAFFTRAF_T clgMatrix = GeometryConverter.ToSafftraf(matrix);
            CLG_SAFFTRAF_T result;
            // The argument is the first operand and this transformation the second. Matrix
            // products do not commute, so swapping them changes the result.
            Clg.clg_multsaff(ref clgMatrix, ref affineTransformation, out result);
            affineTransformation = result;
        }

        public void Invert()
        {
            CLG_SAFFTRAF_T result;
            // A zero pointer signals failure, and the exception leaves the current transformation
            // untouched.
            IntPtr pResult = Clg.clg_invsaff(affineTransformation, out result);
            if (pResult == IntPtr.Zero)
            {
                throw new InvalidOperationException("Matrix not invertible");
            }
            affineTransformation = result;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new MatrixAdapter(affineTransformation);
        }

        #endregion

        #region Methods

        public IMatrix Multiply(IMatrix matrix)
        {
            CLG_SAFFTRAF_T clgMatrix = GeometryConverter.ToSafftraf(matrix);
            CLG_SAFFTRAF_T result;
            Clg.clg_multsaff(ref clgMatrix, ref affineTransformation, out result);
            return new MatrixAdapter(result);
        }

        public void Scale(double scaleX, double scaleY)
        {
            // Starts from the identity so only the diagonal changes; for example, Scale(2, 3)
            // appends M11 = 2 and M22 = 3 with zero offset.
            IMatrix matrix = new MatrixAdapter();
            matrix.M11 = scaleX;
            matrix.M22 = scaleY;
            Append(matrix);
        }

        public void Rotate(double angle)
        {
            CLG_SLINTRAF_T t;
            // The angle is narrowed to float for the native call, and the rotation is given a zero
            // translation before it is appended.
            ErrorCodeException.ThrowOnError(Clg.clg_getrotatematrix((float) angle, out t));

            var position = new CLG_POSITION2D_T();

            IMatrix matrix = GeometryConverter.ToIMatrix(t, position);
            Append(matrix);
        }

        public void Skew(double skewX, double skewY)
        {
            // Angles are in degrees and reduced modulo 360, keeping their sign; for example, skewX
            // = 45 gives a12 = tan(45°) = 1.
            skewX %= 360.0;
            skewY %= 360.0;

            var slintraf = new CLG_SLINTRAF_T();
            slintraf.a11 = 1;
            slintraf.a12 = Math.Tan(skewX * (Math.PI/180.0));
            slintraf.a21 = Math.Tan(skewY * (Math.PI / 180.0));
            slintraf.a22 = 1;
            var position = new CLG_POSITION2D_T();

            IMatrix matrix = GeometryConverter.ToIMatrix(slintraf, position);
            Append(matrix);
        }

        #endregion
    }
}
