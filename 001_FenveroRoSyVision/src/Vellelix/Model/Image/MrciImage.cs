/*
 * Image element backed by the Mrci native calls and opened by its Isn within the owning Vellelix
 * document. Width and Height come from mrci_inqAll through InitImage and cannot be set. IsReadOnly
 * picks the mode passed to mrci_open, so it only takes effect if it is set before Handle is first
 * read.
 */
using System;
using System.Drawing.Imaging;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Image;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using System.Reflection;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix.Model.Image
{
    public class MrciImage : Image
    {
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Members

         private bool isReadOnly = true;

        #endregion

        #region Publics
        public override int Width
        {
            get { return base.Width; }
            // The size always comes from the native inquiry, so setting it is refused.
            set { throw new NotSupportedException(); }
        }

        public override int Height
        {
            get { return base.Height; }
            set { throw new NotSupportedException(); }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }
        #endregion
        #region Protecteds
        protected override IntPtr OpenImage()
        {
            // Without a document the handle stays zero, and Handle tries again on the next read.
            if (VellelixDocument == null)
            {
                return IntPtr.Zero;
            }
            IntPtr handle = Mrci.mrci_open(VellelixDocument.VellelixHandle, Isn, isReadOnly ? 1 : 0);
            return handle;
        }

        protected override void DoLoadImage()
        {
            int width; int height;

            int nb; int nb_padded; int ch; int ch_padded; int mode;

            // Only width and height are kept; the other outputs are discarded, and a nonzero
            // return code throws ErrorCodeException.
            ErrorCodeException.ThrowOnError(Mrci.mrci_inqAll(Isn, VellelixDocument.VellelixHandle, out width,
                out height, out nb, out nb_padded,
                out ch, out ch_padded, out mode));

            InitImage(width, height);
        }

        protected override void Dispose(bool disposing)
        {
            if (IntPtr.Zero != handle)
            {
                // The handle is closed only while the library still reports the Isn as open. The
                // field is cleared either way, so a second Dispose skips this block.
                if (Mrci.mrci_isopen(VellelixDocument.VellelixHandle, Isn) == 1)
                {
                    Mrci.mrci_close(handle, 0);
                }
                handle = IntPtr.Zero;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
