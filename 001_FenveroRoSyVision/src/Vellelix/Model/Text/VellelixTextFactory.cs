/*
 * Shared factory that answers each request for an ITextLine with a new TextLine, building its
 * single instance on first read.
 */
namespace Fenvero.RoSyVision.Vellelix.Model.Text {
    using Fenvero.RoSyVision.Model.Text;

    internal class VellelixTextFactory : TextFactory {
        private static VellelixTextFactory instance;

        public static VellelixTextFactory Instance {
            get { return instance ?? (instance = new VellelixTextFactory()); }
        }

        public override ITextLine CreateITextLine() {
            return new TextLine();
        }
    }
}
