using Fenvero.RoSyVision.Model.Graphics;

namespace Fenvero.RoSyVision.Model.Core
{
    /// <summary>
    /// Represents an geometric element that has an visual representation.
    /// </summary>
    public interface IShape : IGeometricElement
    {
        /// <summary>
        /// Gets or sets the width of lines used for drawing this element.
        /// </summary>
        /// <value>
        /// The width of lines used for drawing this element.
        /// </value>
        double LineWidth { get; set; }
    }
}
