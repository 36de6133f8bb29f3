using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Graphics;

namespace Fenvero.RoSyVision.Model.Text
{
    /// <summary>
    /// Represents an element of geometric type text line.
    /// </summary>
    /// <remarks>
    /// Text lines may scale and rotated by using <see cref="Transformation"/> but not sheared.
    /// </remarks> 
    public interface ITextLine : IGeometricElement
    {
        /// <summary>
        /// Gets or sets the text of this element.
        /// </summary>
        /// <value>The text of this element.</value>
        string Text { get; set; }

        /// <summary>
        /// Gets or sets the position of this element.
        /// </summary>
        /// <value>The position of this element.</value>
        /// <remarks>
        /// The position indicates the coordinates of upper left corner of the text line.
        /// </remarks>
        IPoint Position { get; set; }

        /// <summary>
        /// Gets or sets the size of this element.
        /// </summary>
        /// <value>The size of this element.</value>
        /// <remarks>
        /// The size indicates the width and height of the text line. The setting is composed later with the <see cref="Transformation"/>.
        /// </remarks>
        ISize Size { get; set; }
        
        /// <summary>
        /// Gets or sets the font of this element.
        /// </summary>
        /// <value>The font of this element.</value>
        IFont Font { get; set; }

        /// <summary>
        /// Gets or sets the transformation of this instance.
        /// </summary>
        /// <value>The transformation of this instance.</value>
        IMatrix Transformation { get; set; }

        /// <summary>
        /// Gets or sets the width of the outline used for this element.
        /// </summary>
        /// <value>The width of the outline used for this element.</value>
        /// <remarks>
        /// <para>
        /// For visual representation the text line is painted twice: one for the foreground color (<see cref="IGeometricElement"/>) and one for the outline color (<code>this.OutlineWidth</code>).
        /// </para>
        /// <para>
        /// The difference between this property and a LineWidth can be clarified by looking at a square. If a square has an LineWidth of 90 the complete size of the square is 90 x 90 pixels large independent of the measures used. 
        /// This means that the total area of the square is covered by the line. In this case <code>this.OutlineWidth</code> is set to half the size of the text in respect of its height.
        /// </para>
        /// </remarks>
        double OutlineWidth { get; set; }
    }
}
