using Fenvero.RoSyVision.Etka.Vellelix.Extern;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Graphics;

namespace Fenvero.RoSyVision.Model.Core
{
    /// <summary>
    /// Declares geometric properties (layouting info) for a <see cref="IElement"/>.
    /// </summary>
    public interface IGeometricElement : IElement
    {
        /// <summary>
        /// Gets or sets the display priority of the current element.
        /// </summary>
        /// <value>
        /// The display priority of the current element.
        /// </value>
        /// <remarks>
        /// Elements with a higher display priority are drawn after elements with a lower display priority. So, elements with a lower display priority may be covered by elements with a higher display priority.
        /// </remarks>
        uint DisplayPriority { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user could select this element using the GUI.
        /// </summary>
        /// <value>
        /// <value>true</value> if the user could select this element using the GUI; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This property is experimental and not stable. 
        /// <para>
        /// The user may also select elements which are not selectable programmatically, e.g. 
        /// using rubber band selection in a graphical editor application.
        /// </para>
        /// </remarks>
        bool IsSelectable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the visual representation of the current element should be filled or be drawn transparently.
        /// </summary>
        /// <value>
        /// <value>true</value> if the visual representation of the current element should be filled; <c>false</c> if it should be transparent.
        /// </value>
        /// <remarks>
        /// Using this property gives a consistent means for control the opacity of an element.
        /// Elements (such in a graphical editor application) are allowed and designed to support the opaqueness of an element in different manner. 
        /// <para>
        /// For example, one element may behave opaque by drawing an solid area using the BackgroundColor property.
        /// Another element may behave opaque by drawing an translucent area using the LineColor property.
        /// </para>
        /// </remarks>
        bool IsOpaque { get; set; }

        /// <summary>
        /// Gets or sets the color which is used for filling the area of the current element.
        /// </summary>
        /// <value>
        /// The color which is used for filling the area of the current element.
        /// </value>
        /// <remarks>
        /// The value is expected to be a valid value. If the value is set to null, then the color is set to transparent.
        /// </remarks>
        IColor BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the color which is used for drawing the area of the current element.
        /// </summary>
        /// <value>
        /// The color which is used for drawing the area of the current element.
        /// </value>
        /// <remarks>
        /// The value is expected to be a valid value. If the value is set to <value>null</value>, then the color is set to transparent.
        /// </remarks>
        IColor ForegroundColor { get; set; }

        /// <summary>
        /// Gets the bounds of the current element.
        /// </summary>
        /// <value>
        /// The bounds of the current element.
        /// </value>
        /// <remarks>
        /// The bounds of an element normally represent its physical extent. Exceptions could be an element containing other elements.
        /// In this case it may altered according to the specific purpose.
        /// </remarks>
        IRectangle Bounds { get; }
    }
}
