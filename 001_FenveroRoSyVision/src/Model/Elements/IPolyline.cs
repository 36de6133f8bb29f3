using Fenvero.RoSyVision.Model.Core;

namespace Fenvero.RoSyVision.Model.Elements
{
    /// <summary>
    /// Represents an element of geometric type polyline, an open line through its points.
    /// </summary>
    public interface IPolyline : INodeContainerShape
    {
    }
}
