using System.Drawing;
using Fenvero.RoSyVision.Core.Controller;

namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// A figure that is transparent unless made opaque: it contains only the points its children
    /// contain, and hit testing returns only its children, never the layer itself. A disabled
    /// layer is skipped by hit testing altogether.
    /// </summary>
    public class Layer : Figure {
        /// <summary>
        /// Finds the layer manager of the given edit part: the nearest edit part from the part up
        /// to its root that is an <see cref="ILayerManager"/>, or null.
        /// </summary>
        public static ILayerManager FindLayerManager(IEditPart part) {
            for (; part != null; part = part.Parent) {
                ILayerManager manager = part as ILayerManager;
                if (manager != null) {
                    return manager;
                }
            }
            return null;
        }

        /// <inheritdoc />
        public override bool ContainsPoint(float x, float y) {
            if (IsOpaque) {
                return base.ContainsPoint(x, y);
            }
            // The point is in the parent's space; the children need it in this layer's client
            // space.
            PointF point = TranslateFromParent(new RectangleF(x, y, 0, 0)).Location;
            foreach (IFigure child in Children) {
                if (child.ContainsPoint(point)) {
                    return true;
                }
            }
            return false;
        }

        /// <inheritdoc />
        public override IFigure FindFigureAt(float x, float y, ITreeSearch search) {
            if (!IsEnabled) {
                return null;
            }
            IFigure figure = base.FindFigureAt(x, y, search);
            if (figure == this && !IsOpaque) {
                return null;
            }
            return figure;
        }
    }
}
