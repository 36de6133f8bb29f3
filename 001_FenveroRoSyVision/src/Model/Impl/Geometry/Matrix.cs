using System;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Impl.Geometry
{
  /// <summary>
  /// An affine transformation that maps (x, y) to (M11 x + M12 y + OffsetX, M21 x + M22 y + OffsetY).
  /// Appending a matrix applies it after this one; angles are in degrees, as the Vellelix matrix
  /// takes them.
  /// </summary>
  public class Matrix : IMatrix
  {

    /// <summary>
    /// Creates the identity.
    /// </summary>
    public Matrix()
    {
      M11 = 1;
      M22 = 1;
    }

    public double M11 { get; set; }
    public double M12 { get; set; }
    public double M21 { get; set; }
    public double M22 { get; set; }
    public double OffsetX { get; set; }
    public double OffsetY { get; set; }

    /// <summary>
    /// Throws when the determinant is zero; the matrix is then left unchanged.
    /// </summary>
    public void Invert()
    {
      double det = M11 * M22 - M12 * M21;
      if (det == 0)
      {
        throw new InvalidOperationException("Matrix not invertible");
      }
      double m11 = M22 / det, m12 = -M12 / det, m21 = -M21 / det, m22 = M11 / det;
      double offsetX = -(m11 * OffsetX + m12 * OffsetY);
      OffsetY = -(m21 * OffsetX + m22 * OffsetY);
      OffsetX = offsetX;
      M11 = m11;
      M12 = m12;
      M21 = m21;
      M22 = m22;
    }

    /// <summary>
    /// Returns a new matrix that applies this one first and then <paramref name="matrix"/>.
    /// </summary>
    public IMatrix Multiply(IMatrix matrix)
    {
      return new Matrix
      {
        M11 = matrix.M11 * M11 + matrix.M12 * M21,
        M12 = matrix.M11 * M12 + matrix.M12 * M22,
        M21 = matrix.M21 * M11 + matrix.M22 * M21,
        M22 = matrix.M21 * M12 + matrix.M22 * M22,
        OffsetX = matrix.M11 * OffsetX + matrix.M12 * OffsetY + matrix.OffsetX,
        OffsetY = matrix.M21 * OffsetX + matrix.M22 * OffsetY + matrix.OffsetY
      };
    }

    public void Append(IMatrix matrix)
    {
      IMatrix result = Multiply(matrix);
      M11 = result.M11;
      M12 = result.M12;
      M21 = result.M21;
      M22 = result.M22;
      OffsetX = result.OffsetX;
      OffsetY = result.OffsetY;
    }

    public void Scale(double scaleX, double scaleY)
    {
      Append(new Matrix { M11 = scaleX, M22 = scaleY });
    }

    /// <summary>
    /// Turns counter-clockwise by <paramref name="angle"/> degrees.
    /// </summary>
    public void Rotate(double angle)
    {
      double radians = angle * Math.PI / 180.0;
      double cos = Math.Cos(radians), sin = Math.Sin(radians);
      Append(new Matrix { M11 = cos, M12 = -sin, M21 = sin, M22 = cos });
    }

    /// <summary>
    /// Shears by the tangents of the two angles in degrees; <paramref name="skewX"/> slants along the x-axis.
    /// </summary>
    public void Skew(double skewX, double skewY)
    {
      Append(new Matrix { M12 = Math.Tan(skewX % 360.0 * Math.PI / 180.0), M21 = Math.Tan(skewY % 360.0 * Math.PI / 180.0) });
    }

    public IPoint Transform(IPoint point)
    {
      return new Point(M11 * point.X + M12 * point.Y + OffsetX, M21 * point.X + M22 * point.Y + OffsetY);
    }

    public IVector Transform(IVector vector)
    {
      return new Vector(M11 * vector.X + M12 * vector.Y, M21 * vector.X + M22 * vector.Y);
    }

    /// <summary>
    /// Returns the axis-aligned box around the four transformed corners.
    /// </summary>
    public IRectangle Transform(IRectangle rectangle)
    {
      double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
      foreach (var corner in new[] { new Point(rectangle.Left, rectangle.Top), new Point(rectangle.Right, rectangle.Top),
                                     new Point(rectangle.Left, rectangle.Bottom), new Point(rectangle.Right, rectangle.Bottom) })
      {
        IPoint p = Transform(corner);
        minX = Math.Min(minX, p.X);
        minY = Math.Min(minY, p.Y);
        maxX = Math.Max(maxX, p.X);
        maxY = Math.Max(maxY, p.Y);
      }
      return new Rectangle(minX, minY, maxX - minX, maxY - minY);
    }

    public object Clone()
    {
      return MemberwiseClone();
    }
  }
}
