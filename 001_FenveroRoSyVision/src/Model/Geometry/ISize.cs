using System.Reflection;

namespace Fenvero.RoSyVision.Model.Geometry
{
    /// <summary>
    /// Define an interface for a size.
    /// </summary>
    /// <remarks>
    /// The interface achieves the same functionality as e.g. <code>Size</code>, <code>SizeF</code> or <code>Size2D</code> defined in WinForms or WPF. But it decouples the model from rendering platforms and simplifies the client.
    /// </remarks>
    [Obfuscation( Feature = "renaming", ApplyToMembers = true )]
    public interface ISize
    {
        /// <summary>
        /// Gets or sets the width of this size.
        /// </summary>
        /// <value>The width of this size.</value>
        double Width { get; set; }

        /// <summary>
        /// Gets or sets the height of this size.
        /// </summary>
        /// <value>The height of this size.</value> 
        double Height { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>.</value>
        bool IsEmpty { get; }

        /// <summary>
        /// Adds the specified size.
        /// </summary>
        /// <param name="size">The size to add to this instance.</param>
        /// <returns>The sum of both sizes.</returns>
        ISize Add( ISize size );

        /// <summary>
        /// Adds the specified width and height to this instance.
        /// </summary>
        /// <param name="width">The width to add.</param>
        /// <param name="height">The height to add.</param>
        /// <returns>The sum of this instance and the resulting size.</returns>
        ISize Add( double width, double height );

        /// <summary>
        /// Adds the specified point to this instance, treating a point as a size.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>The resulting size from the addition.</returns>
        ISize Add( IPoint point );
    }
}
