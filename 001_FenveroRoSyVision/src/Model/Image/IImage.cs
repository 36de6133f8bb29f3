/*
 * Image element contract with settable integer width and height and a read-only Size vector.
 */
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Image
{
    public interface IImage : IElement
    {
        int Width { get; set; }

        int Height { get; set; }

        IVector Size { get; }
    }
}
