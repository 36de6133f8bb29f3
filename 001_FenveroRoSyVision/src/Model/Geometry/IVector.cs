namespace Fenvero.RoSyVision.Model.Geometry
{

    /// <summary>
    /// Represents a vector (direction and magnitude).
    /// </summary>
    public interface IVector
    {
        /// <summary>
        /// Gets or sets the x-coordinate of this vector.
        /// </summary>
        /// <value>The x-coordinate of this vector.</value>
        double X { get; set; }

        /// <summary>
        /// Gets or sets the y-coordinate of this vector.
        /// </summary>
        /// <value>The y-coordinate of this vector.</value>
        double Y { get; set; }
    }
}
