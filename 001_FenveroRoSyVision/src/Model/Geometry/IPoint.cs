namespace Fenvero.RoSyVision.Model.Geometry
{
    /// <summary>
    /// Declares an interface for a 2D coordinate.
    /// </summary>
    /// <remarks>
    /// The interface achieves the same functionality as e.g. <code>Point</code>, <code>PointF</code> or <code>Point2D</code> defined in WinForms or WPF. But it decouples the model from rendering platforms and simplifies the client.
    /// </remarks>
    public interface IPoint
    {
        /// <summary>
        /// Gets or sets the x-coordinate of this point.
        /// </summary>
        /// <value>The x-coordinate of this point.</value>
        double X { get; set; }

        /// <summary>
        /// Gets or sets the y-coordinate of this point.
        /// </summary>
        /// <value>The y-coordinate of this point.</value>
        double Y { get; set; }

        /// <summary>
        /// Offsets this instance by the specified amount.
        /// </summary>
        /// <param name="offsetX">The amount to offset in the horizontal direction.</param>
        /// <param name="offsetY">The amount to offset in the vertical direction.</param>
        void Offset(double offsetX, double offsetY);

        /// <summary>
        /// Gets the difference between a specified point and the current point.
        /// </summary>
        /// <param name="point">The point whose difference is calculated.</param>
        /// <returns>An <see cref="ISize"/> structure which defines the vector from this point to the specified point.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="point"/> is <value>null</value>.
        /// </exception>
        ISize GetDifference( IPoint point );
    }
}
