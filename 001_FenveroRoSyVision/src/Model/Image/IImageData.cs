using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Image
{
    /// <summary>
    /// Represents the image data in form of <see cref="System.Byte"/> arrays.
    /// </summary>
    /// <remarks>
    /// This interface is read-only.
    /// </remarks>
    public interface IImageData
    {
        /// <summary>
        /// Gets the clipped extent of the image data in the coordinate system of this instance.
        /// </summary>
        /// <value>The clipped extent of the image data.</value>
        IRectangle Bounds { get; }

        /// <summary>
        /// Gets the stride of the image data.
        /// </summary>
        /// <value>The stride of the image data.</value>
        /// <remarks>
        /// <para>
        /// Stride indicates the width of one row of pixels in the current image data object.
        /// </para>
        /// <para>
        /// For performance purposes the stride of an image may exceed the clipped extent of the image data.
        /// That's why the <see cref="Bounds"/> returns the clipped extent.
        /// </para>
        /// </remarks>
        int Stride { get; }

        /// <summary>
        /// Gets the number of bits used for one pixel of the image data.
        /// </summary>
        /// <value>The number of bits per pixel.</value>
        int BitsPerPixel { get; }

        /// <summary>
        /// Gets the <see cref="Data"/> represented by the current image data.
        /// </summary>
        /// <value>The bites which represents the image data represented by the current image data.</value>
        /// <remarks>
        /// Do not change the content of the data, because them modification cannot be detected.
        /// </remarks>
        byte[] Data { get; }


        /// <summary>
        /// Gets a value indicating whether this image data is empty.
        /// </summary>
        /// <value><c>true</c> if this image data is empty; otherwise, <c>false</c>.</value>
        bool IsEmpty { get; }
    }
}
