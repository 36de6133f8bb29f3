/*
 * Mutable holder for a block of pixel bytes with its bounds, row stride and bit depth, exposed
 * read-only to IImageData users through explicit interface members.
 */
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Image;

namespace Fenvero.RoSyVision.Vellelix.Model
{
    public class ImageData : IImageData
    {
        #region Publics
        /// <summary>
        /// Shared instance whose Data is null, so IsEmpty is true for it.
        /// </summary>
        public static readonly IImageData Empty = new ImageData();

        public virtual IRectangle Bounds { get; set; }

        public virtual int Stride { get; set; }

        public virtual int BitsPerPixel { get; set; }

        public virtual byte[] Data { get; set; }
        #endregion

        #region IImageData Members
        IRectangle IImageData.Bounds
        {
            get { return Bounds; }
        }

        int IImageData.Stride
        {
            get { return Stride; }
        }

        int IImageData.BitsPerPixel
        {
            get { return BitsPerPixel; }
        }

        byte[] IImageData.Data
        {
            get { return Data; }
        }

        #endregion

        public bool IsEmpty
        {
            get
            {
                // The null and length checks come first, so for Empty the result is true before
                // Bounds is read. A 4-byte buffer with a Bounds width of 0 is also empty.
                return (Data == null || Data.Length == 0 || Bounds.Width <= 0 || Bounds.Height <= 0);
            }
        }
    }
}
