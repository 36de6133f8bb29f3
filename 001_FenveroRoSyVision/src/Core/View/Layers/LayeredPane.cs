using System.Collections.Generic;
using Fenvero.RoSyVision.Core.View.Layouts;

namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// A stack of layers, each filling the client area and found again by the key it was added
    /// with; later layers lie on top of earlier ones.
    /// </summary>
    public class LayeredPane : Layer {
        /// <summary>
        /// The key of each child, at the child's index.
        /// </summary>
        private readonly IList<object> layerKeys = new List<object>();

        public LayeredPane() {
            LayoutManager = new StackLayout();
        }

        /// <summary>
        /// Adds the layer under the given key; the key is not passed on as a layout constraint.
        /// </summary>
        public override void Add(IFigure figure, object layerKey, int index) {
            if (index == -1) {
                index = layerKeys.Count;
            }
            base.Add(figure, null, index);
            layerKeys.Insert(index, layerKey);
        }

        /// <summary>
        /// The layer added under the given key, or null.
        /// </summary>
        public IFigure GetLayer(object key) {
            int index = layerKeys.IndexOf(key);
            return index == -1 ? null : Children[index];
        }

        /// <inheritdoc />
        public override void Remove(IFigure figure) {
            int index = Children.IndexOf(figure);
            if (index != -1) {
                layerKeys.RemoveAt(index);
            }
            base.Remove(figure);
        }
    }
}
