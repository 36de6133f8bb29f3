namespace Fenvero.RoSyVision.Model.Graphics
{
    /// <summary>
    /// Represents the intensity of RGB coded colors.
    /// </summary>
    public interface IColor
    {
        /// <summary>
        /// Gets or sets the alpha intensity of this instance.
        /// </summary>
        /// <value>The alpha intensity of this instance.</value>
        /// <remarks>Zero indicates transparent Colors, 255 indicates opaque Colors.</remarks>
        byte Alpha { get; set; }

        /// <summary>
        /// Gets or sets the red intensity of this instance.
        /// </summary>
        /// <value>The red intensity of this instance.</value>
        byte Red { get; set; }

        /// <summary>
        /// Gets or sets the green intensity of this instance.
        /// </summary>
        /// <value>The green intensity of this instance.</value>
        byte Green { get; set; }

        /// <summary>
        /// Gets or sets the blue intensity of this instance.
        /// </summary>
        /// <value>The blue intensity of this instance.</value>
        byte Blue { get; set; }
    }
}
