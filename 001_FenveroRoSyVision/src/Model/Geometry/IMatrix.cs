using System;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Text;

namespace Fenvero.RoSyVision.Model.Geometry
{
    /// <summary>
    /// Declares an interface for a mathematical matrix.
    /// </summary>
    /// <remarks>
    /// Matrix objects are used as transformation matrices.
    /// </remarks>
    public interface IMatrix:ICloneable
    {
        /// <summary>
        /// Gets or sets the value at position <code>m11</code> in this instance representing a matrix m m11 m12, where m
        /// m21 m22
        ///  
        /// represents a two dimensional matrix.
        /// </summary>
        /// <value>The value at position m11.</value>
        double M11 { get; set; }

        /// <summary>
        /// Gets or sets the value at position <code>m12</code> in this instance representing a matrix m m11 m12, where m
        /// m21 m22
        ///  
        /// represents a two dimensional matrix.
        /// </summary>
        /// <value>The value at position m12.</value>
        double M12 { get; set; }

        /// <summary>
        /// Gets or sets the value at position <code>m21</code> in this instance representing a matrix m m11 m12, where m
        /// m21 m22
        ///  
        /// represents a two dimensional matrix.
        /// </summary>
        /// <value>The value at position m21.</value>
        double M21 { get; set; }

        /// <summary>
        /// Gets or sets the value at position <code>m22</code> in this instance representing a matrix m m11 m12, where m
        /// m21 m22
        ///  
        /// represents a two dimensional matrix.
        /// </summary>
        /// <value>The value at position m22.</value>
        double M22 { get; set; }

        /// <summary>
        /// Gets or sets the value at position <code>OffsetX</code> in this instance representing a matrix m m11 m12 OffsetX 
        ///                 m21 m22 OffsetY
        ///                  0    0    1 
        /// where m represents a two dimensional matrix.
        /// </summary>
        /// <value>The value at position OffsetX.</value>
        double OffsetX { get; set; }

        /// <summary>
        /// Gets or sets the value at position <code>OffsetY</code> in this instance representing a matrix m m11 m12 OffsetX 
        ///                m21 m22 OffsetY
        ///                 0    0    1 
        /// where m represents a two dimensional matrix.
        /// </summary>
        /// <value>The value at position OffsetY.</value>
        double OffsetY { get; set; }

        /// <summary>
        /// Inverts this matrix.
        /// </summary>
        void Invert();

        /// <summary>
        /// Multiplies the specified matrices an returns the resulting matrix.
        /// </summary>
        /// <param name="matrix">The matrix which right should be appended to the current one.</param>
        /// <returns>The resulting matrix.</returns>
        /// <remarks>
        /// To apply one transformation (<code>transformation1</code>) followed by another (<code>transformation2)</code> the matrices have to be multiplied as follows:
        /// <code>
        /// transformation1.Multiply( transformation2 ).
        /// </code>
        /// The multiplication is similar to map such matrices to one another. 
        /// Hence it is equal to execute the the two transformations after each in turn.
        /// </remarks>
        IMatrix Multiply(IMatrix matrix);


        /// <summary>
        /// Appends the specified matrix to the right of this instance.
        /// </summary>
        /// <param name="matrix">The matrix which right should be appended to the current one.</param>
        void Append(IMatrix matrix);


        /// <summary>
        /// Appends a scale transformation.
        /// </summary>
        /// <param name="scaleX">The scale factor in direction of the x-axis.</param>
        /// <param name="scaleY">The scale factor in direction of the y-axis.</param>
        void Scale(double scaleX, double scaleY);


        /// <summary>
        /// Appends a rotation transformation.
        /// </summary>
        /// <param name="angle">The angle.</param>
        /// <remarks>
        /// The angle as to be specified in radians. 
        /// To revert to degrees simply use the mathematical constant π to calculate the angle.
        /// </remarks>
        void Rotate(double angle);


        /// <summary>
        /// Appends a skew transformation.
        /// </summary>
        /// <param name="skewX">The skew factor in direction of the x-axis.</param>
        /// <param name="skewY">The skew factor in direction of the y-axis.</param>
        void Skew(double skewX, double skewY);

        /// <summary>
        /// Transform the specified <see cref="IPoint"/>.
        /// </summary>
        /// <param name="point">The point to transform.</param>
        /// <returns>Transformed copy of the specified <see cref="IPoint"/></returns>
        IPoint Transform(IPoint point);

        /// <summary>
        /// Transform the specified <see cref="IVector"/>.
        /// </summary>
        /// <param name="vector">The point to transform.</param>
        /// <returns>Transformed copy of the specified <see cref="IVector"/></returns>
        IVector Transform(IVector vector);

        /// <summary>
        /// Transform the specified <see cref="IRectangle"/>.
        /// </summary>
        /// <param name="rectangle">The point to transform.</param>
        /// <returns>Transformed copy of the specified <see cref="IRectangle"/></returns>
        IRectangle Transform(IRectangle rectangle);
    }
}
