using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Image;

namespace Fenvero.RoSyVision.Model.Elements
{
    /// <summary>
    /// Represents an element, which has a visual representation of an <see cref="IImage"/>.
    /// </summary>
    public interface IImageElement : IGeometricElement
    {
        /// <summary>
        /// Gets or sets the transformation of the current image.
        /// </summary>
        /// <value>
        /// The transformation of the current image.
        /// </value>
        IMatrix Transformation { get; set; }

        /// <summary>
        /// Gets or sets the image of the current element.
        /// </summary>
        /// <value>
        /// The image of the current element.
        /// </value>
        /// <remarks>
        /// This property may be null, if there is no image. Client should pay attention on using this property.
        /// </remarks>
        IImage Image { get; set; }

        /// <summary>
        /// Gets an instance of <see cref="IImageData"/> representing the image data within the specified.
        /// </summary>
        /// <param name="transformation">The transformation to be applied.</param>
        /// <param name="clipBounds">The bounds within the area the image data is retrieved.</param>
        /// <returns>An instance of <see cref="IImageData"/> containing the image data.</returns>
        IImageData GetImageData(IMatrix transformation, IRectangle clipBounds);
    }
}
