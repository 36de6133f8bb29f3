using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.WinForms.Model.Geometry;


using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.View.Figures
{
    /// <summary>
	/// Zeichenkomponente, die ein <see cref="IImageElement"/> darstellt
	/// </summary>	
	public class ImageFigure : Figure
	{
		#region Private Fields

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private IImageElement imageElement;


		#endregion

		#region Konstruktoren
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageFigure"/> class.
        /// </summary>
        public ImageFigure()
            : base()
		{
            ImageScaleFactor=1.0;
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the image element.
		/// </summary>
		/// <value>The image element.</value>
		public IImageElement ImageElement
		{
            get {return imageElement;}
            set 
            { 
                if (imageElement == value)
                {
                    return;
                }
                imageElement = value;
                Repaint();
            }
		}

        /// <summary>
        /// Gets or sets the image scale factor.
        /// </summary>
        /// <value>The image scale factor.</value>
        /// <remarks>
        /// If this <see cref="ImageFigure"/> is scaled to <code>a</code> by the
        /// surrounding zoom figures, then the graphics object, that is passed to this
        /// <see cref="ImageFigure"/>, is scaled to <code>a0 = a/ImageScaleFacto</code> instead
        /// of <code>a</code>. If it is scaled to <code>a</code> directly, then the image shows some artefakts.
        /// </remarks>
        public double ImageScaleFactor { get; set; }
        #endregion Public Properties
        #region Protected Methods

        /// <param name="graphics">The graphics to paint into.</param>
		/// <exclude/>
		protected override void PaintFigure(Graphics graphics)
		{
      
            // The current transform is captured and then reset, so the image data is rendered
            // directly in device pixels and drawn unscaled.
            IMatrix graphicsTransform = graphics.Transform.ToIMatrix();

            graphics.ResetTransform();

            IRectangle clipBounds = graphics.ClipBounds.ToIRectangle();

             //Rescale for gentle interpolation
            if (ImageScaleFactor > 1f)
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

                // The transform, including its translation, is enlarged by the factor, so the
                // image is produced at higher resolution and then shrunk while drawing. Example:
                // with a factor of 2, an offset of 50 becomes 100.
                graphicsTransform.Scale(ImageScaleFactor, ImageScaleFactor);
                graphicsTransform.OffsetX = graphicsTransform.OffsetX * ImageScaleFactor;
                graphicsTransform.OffsetY = graphicsTransform.OffsetY * ImageScaleFactor;

                // The clip bounds are scaled too, so they stay in the same enlarged space as the
                // transform.
                clipBounds.Scale(ImageScaleFactor);

                
            }
            graphics.ResetTransform();

            var imageData = ImageElement.GetImageData(graphicsTransform, clipBounds);

            if (imageData.IsEmpty)
            {
                return;
            }

            PixelFormat pixelFormat = PixelFormat.Undefined;
            switch (imageData.BitsPerPixel)
            {
                // Any depth apart from 1 and 32 throws.
                case 1:
                    pixelFormat = PixelFormat.Format1bppIndexed;
                    break;
                case 32:
                    pixelFormat = PixelFormat.Format32bppArgb;
                    break;
                default:
                    throw new NotImplementedException("Can not handle " + imageData.BitsPerPixel + " bit per pixel.");
            }
 
   
            // The pixel array is pinned because the Bitmap wraps its memory without copying it. It
            // must stay pinned until the bitmap is disposed, which is why it is freed after the
            // Dispose call in the finally block.
            GCHandle pinnedPixels = GCHandle.Alloc(imageData.Data, GCHandleType.Pinned);
            Bitmap bitmap = null;
            try
            {
                int width = (int)imageData.Bounds.Width;
                int height = (int)imageData.Bounds.Height;
        
                try
                {
                    bitmap = new Bitmap(width, height, imageData.Stride, pixelFormat, pinnedPixels.AddrOfPinnedObject());
                }
                catch (ArgumentException)
                {
                    log.Warn("Illegal bitmap arguments. Width: " + width + ", Height: " + height + ", Stride: " + imageData.Stride + ", Format: " + pixelFormat);
                    throw;
                }

                if (imageData.BitsPerPixel == 1)
                {
                    ColorPalette palette = bitmap.Palette;
                    // The palette property returns a copy, so it must be edited and then assigned
                    // back for the change to take effect.
                    if (palette.Entries.Length == 2)
                    {
                        //index 0 corresponds to the background color
                        //index 1 corresponds to the foreground color
                        palette.Entries[0] = IsOpaque ? BackgroundColorValue : Color.Transparent;
                        palette.Entries[1] = ForegroundColorValue;
                        bitmap.Palette = palette;
                    }
                }

                if (ImageScaleFactor>1f)
                {
                    float inverseScaleFactor = (float)(1 / ImageScaleFactor);
                    // Shrinks the enlarged image back by the inverse factor. Example: a factor of
                    // 2 gives a scale of 0.5.
                    graphics.ScaleTransform(inverseScaleFactor, inverseScaleFactor);
                    graphics.DrawImage(bitmap, (float)imageData.Bounds.X, (float)imageData.Bounds.Y);
                }
                else
                {
                    graphics.DrawImageUnscaled(bitmap, (int)Math.Round(imageData.Bounds.X), (int)Math.Round(imageData.Bounds.Y));
                }


               
            }
            finally
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
                pinnedPixels.Free();
            }
            
		}
        #endregion Protected Methods

    }
}
