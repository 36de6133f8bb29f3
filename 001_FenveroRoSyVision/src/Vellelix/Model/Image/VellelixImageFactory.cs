/*
 * Supplies the image objects for this namespace from one shared instance: a request for an IImage
 * gets a new QtImage, an IImageData gets an ImageData, and two virtual methods return the concrete
 * QtImage or MrciImage.
 */
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Image;
using Fenvero.RoSyVision.Model.Text;

namespace Fenvero.RoSyVision.Vellelix.Model.Image {
    internal class VellelixImageFactory : ImageFactory {
        private static VellelixImageFactory instance;

        public static VellelixImageFactory Instance {
            // Built on the first read of Instance and reused on every later read.
            get { return instance ?? (instance = new VellelixImageFactory()); }
        }

        public override IImage CreateIImage() {
            return new QtImage();
        }

        public override IImageData CreateIImageData() {
            return new ImageData();
        }

        public virtual QtImage CreateQtImage() {
            return new QtImage();
        }

        public virtual MrciImage CreateMrciImage() {
            return new MrciImage();
        }
    }
}
