using Fenvero.RoSyVision.Etka.Vellelix.Extern;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Text;

namespace Fenvero.RoSyVision.Model.Geometry
{
    /// <summary>
    /// Represents the distance from rectangles' outer edges to its content area.
    /// </summary>
    public interface IInsets
    {
        /// <summary>
        /// Gets or sets the distance from the left edge of any rectangle to its content area.
        /// </summary>
        double Left { get; set; }

        /// <summary>
        /// Gets or sets the distance from the top edge of any rectangle to its content area.
        /// </summary>
        double Top { get; set; }

        /// <summary>
        /// Gets or sets the distance from the right edge of any rectangle to its content area.
        /// </summary>
        double Right { get; set; }

        /// <summary>
        /// Gets or sets the distance from the bottom edge of any rectangle to its content area.
        /// </summary>
        double Bottom { get; set; }

        /// <summary>
        /// Gets the sum of the left and right insets.
        /// </summary>
        double Width { get; }

        /// <summary>
        /// Gets a value indicating whether all four insets are zero.
        /// </summary>
        /// <value><value><c>true</c> if the insets are zero; otherwise, <c>false</c>.</value>.</value>
        bool IsEmpty { get; }

        /// <summary>
        /// Gets the sum of the top and bottom insets.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets the <see cref="ISize"/> representing the sum of this instance and the specified.
        /// </summary>
        ISize Size { get; }

        /// <summary>
        /// Adds the specified instance of <see cref="IInsets"/> to this instance.
        /// </summary>
        /// <param name="insets">The insets to add.</param>
        void Add( IInsets insets );
    }
}
