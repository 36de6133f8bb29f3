/*
 * Abstract base for image elements whose size and native handle are fetched lazily. Width and
 * Height call LoadImage, which runs the subclass's DoLoadImage once and expects it to report the
 * size through InitImage. Handle calls OpenImage on first use and caches any nonzero result.
 * CalculateImageBox maps a screen rectangle onto the image as a box in image coordinates, and
 * rewrites the caller's screenBounds to the screen area that box covers.
 */
using System;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Image;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;

using RST_BOX_T = Fenvero.RoSyVision.Vellelix.Extern.Rst.RST_BOX_T;



namespace Fenvero.RoSyVision.Vellelix.Model.Image
{
    public abstract class Image : GeometricElement, IImage
    {
        #region Members

        /// <summary>
        /// Zero means not opened yet, and Handle calls OpenImage again on every read while it stays
        /// zero.
        /// </summary>
        protected IntPtr handle = IntPtr.Zero;
        private int width;
        private int height;
        private bool imageLoaded;

        #endregion

        #region Private

        protected abstract IntPtr OpenImage();

        protected abstract void DoLoadImage();

        #endregion

        #region Public

        public virtual int Width
        {
            get
            {
                LoadImage();
                return width;
            }
            set
            {
                // Setting the value does not mark the image loaded, so the first getter read still
                // runs DoLoadImage, which may overwrite it through InitImage.
                width = value;
            }
        }

        public virtual int Height
        {
            get
            {
                LoadImage();
                return height;
            }
            set
            {
                height = value;
            }
        }        

        public IVector Size
        {
            get { return VellelixGeometryFactory.Instance.CreateIVector(Width, Height); }
        }

        public IntPtr Handle
        {
            get
            {
                if (handle == IntPtr.Zero)
                {
                    handle = OpenImage();
                }

                return handle;
            }
        }
        #endregion

        #region Protected
        protected void LoadImage()
        {
            LoadImage(false);
        }

        protected void LoadImage(bool reload)
        {
            if (imageLoaded && !reload)
            {
                return;
            }

            // The flag is set only after DoLoadImage returns, so a load that throws is retried on
            // the next Width or Height read.
            DoLoadImage();
            imageLoaded = true;
        } 

        protected virtual void InitImage(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        internal virtual RST_BOX_T CalculateImageBox(IMatrix imageToScreenTransformation, IRectangle screenBounds, bool screenBoundsToInt)
        {
            IRectangle imgBounds = VellelixGeometryFactory.Instance.CreateIRectangle(0, 0, Width, Height);
            IRectangle screenImgBounds = imageToScreenTransformation.Transform(imgBounds);
            // Intersect changes the caller's screenBounds object in place, and the method later
            // overwrites it again with the result.
            screenBounds.Intersect(screenImgBounds);
            if (screenBounds.IsEmpty)
            {
                throw new ImageEmptyException("Screen bounds do not intersect with image bounds.");
            }

            // Cloning before Invert keeps the caller's transformation unchanged.
            IMatrix screenToImage = (IMatrix)imageToScreenTransformation.Clone();
            screenToImage.Invert();

            RST_BOX_T imageBox = GeometryConverter.ToSurroundingRstBox(screenToImage.Transform(screenBounds));
            // The box counts as empty when oben is less than unten or rechts is less than links.
            if (imageBox.oben < imageBox.unten || imageBox.rechts < imageBox.links)
            {
                throw new ImageEmptyException("Image box bounds is empty.");
            }

            IRectangle imgBoxBounds = GeometryConverter.ToIRectangle(imageBox);
            imgBoxBounds = imageToScreenTransformation.Transform(imgBoxBounds);
            if (screenBoundsToInt)
            {
                screenBounds.X = Math.Floor(imgBoxBounds.X);
                screenBounds.Y = Math.Floor(imgBoxBounds.Y);
                // Example: imgBoxBounds X 10.4 and Width 5.2 give X 10 and Width Ceiling(5.2 +
                // 10.4 - 10) = 6, so the snapped rectangle still reaches the right edge at 15.6.
                screenBounds.Width = Math.Ceiling(imgBoxBounds.Width + imgBoxBounds.X - screenBounds.X);
                screenBounds.Height = Math.Ceiling(imgBoxBounds.Height + imgBoxBounds.Y - screenBounds.Y);
            }
            else
            {
                screenBounds.X = imgBoxBounds.X;
                screenBounds.Y = imgBoxBounds.Y;
                screenBounds.Width = imgBoxBounds.Width;
                screenBounds.Height = imgBoxBounds.Height;
            }

            return imageBox;
        }

        #endregion
    }
}
