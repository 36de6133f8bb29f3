using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Text;
using System.Drawing.Imaging;

namespace Fenvero.RoSyVision.View.Figures
{
    /// <summary>
    /// Erzeugt eine Beschriftung auf Basis eines <see cref="TextLine"/>
    /// </summary>	
    public class TextLine : Figure
    {
        #region Private Fields

        private const bool DebugRectangles = false;
        private Model.Text.ITextLine textLine;
        private PointF position;

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public ITextLine Text
        {
            get { return textLine; }
            set { textLine = value; }
        }
        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public PointF Position
        {
            get { return position; }
            set { position = value; }
        }
        /// <summary>
        /// Gets or sets the size of the text
        /// </summary>
        /// <value>The size of the
        /// text.</value>
        /// <remarks>
        /// <para>
        /// If the <see
        /// cref="TextLine"/> is painted on a <see cref="Graphics"/> instance
        /// with an (absolute) scale factor a x in either the x and the y
        /// direction, then the controls does not occupy
        /// </para>
        /// <list type = "bullet">
        /// <item>
        /// <description>
        /// <paramref name = "width"/> pixels in x direction, but <paramref
        /// name = "width"/>
        /// <code>*</code> a pixels
        /// </description>
        /// </item>
        /// <item>
        /// <description>
        /// <paramref name="height"/> pixels in y direction,
        /// but <paramref name = "height"/>
        /// <code>*</code> a pixels.
        /// </description>
        /// </item>
        /// </list>
        /// </remarks>
        public SizeF TextSize { set; get; }

        /// <summary>
        /// Gets or sets the <see cref="System.Drawing.Text.TextRenderingHint"/> for the drawn <see cref="Text"/>
        /// </summary>
        /// <value>A <see cref="System.Drawing.Text.TextRenderingHint"/> or null.</value>
        public TextRenderingHint? TextRenderingHint { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="System.Drawing.Drawing2D.SmoothingMode"/> for the drawn <see cref="Text"/>
        /// </summary>
        /// <value>A <see cref="System.Drawing.Drawing2D.SmoothingMode"/> or null.</value>
        public SmoothingMode? SmoothingMode { get; set; }

        #endregion Public Properties

        #region Protected Properties
        private SizeF borderScalingIncrement = SizeF.Empty;

        /// <summary>
        /// Gets or sets the border scaling increment
        /// </summary>
        /// <value>The border scaling increment.</value>
        public SizeF BorderScalingIncrement
        {
            get { return borderScalingIncrement; }
            set { borderScalingIncrement = value; }
        }
        #endregion Protected Properties

        #region Methods
        /// <exclude/>
        protected override void PaintFigure(Graphics graphics)
        {
            if (TextRenderingHint.HasValue)
            {
                graphics.TextRenderingHint = TextRenderingHint.Value;
            }
            if (SmoothingMode.HasValue)
            {
                graphics.SmoothingMode = SmoothingMode.Value;
            }

            Font font = Fenvero.RoSyVision.WinForms.Model.Graphics.GraphicsConverter.ToFont(Font);

            // Move the origin to the anchor point, then flip y so text glyphs are drawn upright
            // inside the y-up document coordinate system.
            graphics.TranslateTransform(position.X, position.Y);
            graphics.ScaleTransform(1,-1);

            // The text's own transformation is applied after the flip, so its rotation and shear
            // act in upright text space.
            graphics.MultiplyTransform(Fenvero.RoSyVision.WinForms.Model.Geometry.GeometryConverter.ToMatrix(Text.Transformation));

            SizeF stdTextSize = graphics.MeasureString(Text.Text, font);
            // An empty text measures zero wide and paints nothing.
            if (stdTextSize.Width == 0)
            {
                return;
            }
            int cellDescent = font.FontFamily.GetCellDescent(font.Style);
            int cellAscent = font.FontFamily.GetCellAscent(font.Style);
            int lineSpacing = font.FontFamily.GetEmHeight(font.Style);
            // Internal leading is the part of ascent plus descent that exceeds the em height.
            // Example: ascent 1854, descent 434 and em 2048 give a leading of 240.
            int intLeading = cellAscent + cellDescent - lineSpacing;

            // With the example values this is 1854 - 240 = 1614 design units, the height
            // TextSize.Height is taken to mean.
            int internalTextLineHeight = cellAscent - intLeading;
         
            // Umrechnung von <TextSize> Textzeilenhoehe in Originaltextzeilenhoehe
            float desiredInternalLeading = (TextSize.Height * intLeading) / internalTextLineHeight;
            // Leading and descent are scaled into TextSize units by the same ratio. Example: a
            // height of 10 with a leading of 240 and a line height of 1614 gives a desired leading
            // of about 1.49.
            float desiredDescent = (TextSize.Height * cellDescent) / internalTextLineHeight;

            //Untere linke Ecke herstellen; Translation muss Mass des inneren Abstands auf allen Seiten enthalten
            graphics.TranslateTransform(-desiredInternalLeading, -TextSize.Height-desiredInternalLeading);

            // MeasureString includes padding and leading, so the measured box is stretched to the
            // requested size plus that padding on both sides. BorderScalingIncrement adds extra
            // multiples of the leading to it.
            graphics.ScaleTransform(
                (TextSize.Width + (2 + BorderScalingIncrement.Width) * desiredInternalLeading) / stdTextSize.Width,
                (TextSize.Height + desiredDescent + (2 + BorderScalingIncrement.Height) * desiredInternalLeading)/stdTextSize.Height
                );

            // Outlined text is built as a path so it can be stroked with the background pen and
            // then filled. AddString takes an em size in device units, so points are converted
            // with DpiY / 72.
            if (Text.OutlineWidth > 0)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddString(
                        Text.Text, 
                        font.FontFamily, 
                        (int)font.Style,
                        (float)(font.Size * graphics.DpiY / 72), 
                        new System.Drawing.Point(0, 0),
                        null);
                    // The pen is cloned so changing its width does not alter the shared
                    // BackgroundPen.
                    using (Pen pen = (Pen)BackgroundPen.Clone())
                    {
                        pen.Width = (float)Text.OutlineWidth;
                        graphics.DrawPath(pen, path);
                    }
                    // Filling after stroking keeps the glyph interior in the foreground colour,
                    // and only the outer half of the outline stays visible.
                    graphics.FillPath(ForegroundBrush, path);
                }
            }
            else
            {
                graphics.DrawString(Text.Text, font, ForegroundBrush, new System.Drawing.Point(0, 0));
            }
        } 
        #endregion Methods
    }
}
