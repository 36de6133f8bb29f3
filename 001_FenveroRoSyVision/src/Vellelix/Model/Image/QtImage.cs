/*
 * Supplies an image backed by the native Qt routines of the owning Vellelix document. OpenImage
 * allocates an unmanaged handle buffer that qt_open fills, DoLoadImage queries the image
 * dimensions, and Dispose closes and frees that handle. GetImageData renders the visible part into
 * a managed 1-bit-per-pixel buffer through qt_tobm, using the linear part of the image-to-screen
 * matrix and mirroring an axis whose diagonal entry is negative.
 */
using System;
using System.Runtime.InteropServices;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Image;
using Fenvero.RoSyVision.Vellelix.Extern;
using static Fenvero.RoSyVision.Vellelix.Extern.Bm;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;
using static Fenvero.RoSyVision.Vellelix.Extern.Rst;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.Util;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix.Model.Image
{
    public class QtImage : Image
    {
        #region Fields

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Properties

        public override int Width
        {
            get { return base.Width; }
            set { throw new NotSupportedException(); }
        }

        public override int Height
        {
            get { return base.Height; }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region Methods

        protected override IntPtr OpenImage()
        {
            // Without a document no handle can be opened, so zero is returned.
            if (VellelixDocument == null)
            {
                return IntPtr.Zero;
            }

            IntPtr newHandle = Marshal.AllocHGlobal(512);
            // On failure the buffer is freed before the exception propagates. On success,
            // ownership passes to the caller and Dispose releases the buffer.
            try
            {
                ErrorCodeException.ThrowOnError(Qt.qt_open(VellelixDocument.VellelixHandle, Isn, 0, newHandle));
            }
            catch
            {
                Marshal.FreeHGlobal(newHandle);
                throw;
            }

            return newHandle;
        }

        protected override void DoLoadImage()
        {
            int isn, attr, bmmaxcol, bmmaxline, formtype, baseff, baselen;
            // Of the queried values, only the column and line counts are used, as the image width
            // and height.
            ErrorCodeException.ThrowOnError(Qt.qt_inqall(Isn, VellelixDocument.VellelixHandle, IntPtr.Zero,
                out bmmaxcol, out bmmaxline, out isn, out attr, out formtype, out baseff, out baselen));
            InitImage(bmmaxcol, bmmaxline);
        }

        protected override void Dispose(bool disposing)
        {
            if (handle != IntPtr.Zero)
            {
                if (VellelixDocument != null)
                {
                    try
                    {
                        // Closes only while the native side reports the image as open. Errors are
                        // logged only on explicit disposal, and exceptions are swallowed so that
                        // the buffer below is still freed.
                        if (Qt.qt_ifopen(VellelixDocument.VellelixHandle, Isn) != IntPtr.Zero)
                        {
                            int error = Qt.qt_close(handle);
                            if (error != 0 && disposing && log.IsWarnEnabled)
                            {
                                log.Warn(ErrorCodeException.CreateMessage(error));
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                Marshal.FreeHGlobal(handle);
                // Zeroing the handle makes a repeated Dispose skip this block.
                handle = IntPtr.Zero;
            }

            base.Dispose(disposing);
        }

        public IImageData GetImageData(IMatrix imageToScreenTransformation, IRectangle screenClipBounds)
        {
            RST_BOX_T imageBox;
            try
            {
                // An empty visible region yields empty image data instead of an exception.
                imageBox = CalculateImageBox(imageToScreenTransformation, screenClipBounds,
                    true);
            }
            catch (ImageEmptyException)
            {
                return ImageData.Empty;
            }

            // 1. allocate memory for the output ingredient
            var bmDds = new BM_DESCR_T();
            bmDds.firstoff = 0;
            bmDds.nrline = (int)screenClipBounds.Height;
            bmDds.nrcol = (int)screenClipBounds.Width;
            // Bytes per line at one bit per pixel, rounded up to a multiple of 32 bits; for
            // example, nrcol 100 rounds to 128 bits, giving 16 bytes.
            bmDds.adrdifline = ((bmDds.nrcol + 31) & ~31) >> 3;
            // Allocates two lines beyond nrline; with 16-byte lines and nrline 50, that is 16 × 52
            // = 832 bytes.
            bmDds.memsize = (uint)(bmDds.adrdifline * (bmDds.nrline + 2));

            // 2. make it for the reference system, in which the input-rst shall be displayed
            CLG_SLINTRAF_T inputToOutputTransformation =
                GeometryConverter.ToSafftraf(imageToScreenTransformation).a;

            // A negative diagonal entry flips that axis, and the native call is then given the
            // column or line count instead of 0.
            int mirrorx = imageToScreenTransformation.M11 < 0 ? bmDds.nrcol : 0;
            int mirrory = imageToScreenTransformation.M22 < 0 ? bmDds.nrline : 0;

            log.Debug(
                "imageBox: " + imageBox + "; boxBounds: " + screenClipBounds +
                "; transformation: " + inputToOutputTransformation);

            var buffer = new byte[bmDds.memsize];

            // Pinning keeps the array at a fixed address while native code writes into it, and the
            // finally block unpins it even when an error is thrown.
            GCHandle pinnedMemory = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                bmDds.start = pinnedMemory.AddrOfPinnedObject();
                bmDds.loc = bmDds.start;

                int error = Qt.qt_tobm(
                    Handle, // sschdokanf
                    ref bmDds,
                    ref imageBox,
                    mirrorx,
                    mirrory,
                    ref inputToOutputTransformation,
                    0); // sdgrund

                if (error == 75)
                {
                    // ImageEmpty
                    return ImageData.Empty;
                }

                ErrorCodeException.ThrowOnError(error);
            }
            finally 
            {
                pinnedMemory.Free();
            }

            byte[] pixels = buffer;
            
            // The bytes are reordered in place by ByteHelper before the buffer is handed out.
            ByteHelper.SwapBytes(pixels);

            var imageData = new ImageData();
            imageData.Data = pixels;
            imageData.Stride = bmDds.adrdifline;
            imageData.BitsPerPixel = 1;
            // The clip rectangle is cloned so the caller's instance is not changed, and its size
            // is then set to the truncated pixel counts; for example, a width of 100.7 becomes
            // 100.
            imageData.Bounds = (IRectangle)screenClipBounds.Clone();
            imageData.Bounds.Width = bmDds.nrcol;
            imageData.Bounds.Height = bmDds.nrline;
            return imageData;
        }
        #endregion

    }
}
