namespace Fenvero.RoSyVision.Model.Image
{
    /// <summary>
    /// Represents a delegate for updating the image data from resource.
    /// </summary>
    /// <param name="image">The image to be updated.</param>
    public delegate void ImageUpdate(IImage image);
}
