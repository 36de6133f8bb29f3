/*
 * Signals that no area is left, as thrown by Image.CalculateImageBox when the bounds do not
 * overlap.
 */
using System;

namespace Fenvero.RoSyVision.Vellelix.Model.Image
{
    public class ImageEmptyException : Exception
    {
        public ImageEmptyException()
        {
        }

        public ImageEmptyException(string message)
            : base(message)
        {
        }
    }
}
