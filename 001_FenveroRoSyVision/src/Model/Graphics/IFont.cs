namespace Fenvero.RoSyVision.Model.Graphics
{
    /// <summary>
    /// Represents the settings for one font.
    /// </summary>
    public interface IFont
    {

        /// <summary>
        /// Gets or sets the name of the current font.
        /// </summary>
        /// <value>The name of the current font.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the size of the current font.
        /// </summary>
        /// <value>The size of the current font.</value>
        double Size { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to set the current font into bold.
        /// </summary>
        /// <value><c>true</c> if current font should use bold parameter, otherwise <c>false</c>.</value>
        bool Bold { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to set the current font into italic.
        /// </summary>
        /// <value><c>true</c> if current font should use italic parameter, otherwise <c>false</c>.</value>
        bool Italic { get; set; }

        /// <summary>
        /// Gets or sets the slant of the current font.
        /// </summary>
        /// <value>The slant of the current font.</value>
        double Slant { get; set; }
    }

}
