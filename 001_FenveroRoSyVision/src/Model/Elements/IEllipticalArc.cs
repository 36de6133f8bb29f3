using Fenvero.RoSyVision.Model.Core;

namespace Fenvero.RoSyVision.Model.Elements
{
    /// <summary>
    /// Represents an element of geometric type elliptical arc; its points approximate the arc.
    /// </summary>
    public interface IEllipticalArc : INodeContainerShape
    {
    }
}
