using System.Collections.Generic;
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Layouts
{
    /// <summary>
    /// Places each child at the RectangleF given as its constraint, relative to the container's
    /// client area; a width or height of -1 takes the child's preferred size. Children without
    /// such a constraint keep their bounds.
    /// </summary>
    public class XYLayout : AbstractHintLayout {
        private readonly IDictionary<IFigure, object> constraints = new Dictionary<IFigure, object>();

        /// <inheritdoc />
        public override object GetConstraint(IFigure child) {
            object constraint;
            constraints.TryGetValue(child, out constraint);
            return constraint;
        }

        /// <inheritdoc />
        public override void SetConstraint(IFigure child, object constraint) {
            if (constraint == null) {
                constraints.Remove(child);
            } else {
                constraints[child] = constraint;
            }
            base.SetConstraint(child, constraint);
        }

        /// <inheritdoc />
        public override void Remove(IFigure child) {
            constraints.Remove(child);
            base.Remove(child);
        }

        /// <summary>
        /// The constraint with -1 sizes replaced by the child's preferred size, or null.
        /// </summary>
        private RectangleF? GetBounds(IFigure child) {
            object constraint = GetConstraint(child);
            if (!(constraint is RectangleF)) {
                return null;
            }
            RectangleF r = (RectangleF)constraint;
            if (r.Width == -1 || r.Height == -1) {
                SizeF preferred = child.GetPreferredSize(r.Width, r.Height);
                if (r.Width == -1) {
                    r.Width = preferred.Width;
                }
                if (r.Height == -1) {
                    r.Height = preferred.Height;
                }
            }
            return r;
        }

        /// <summary>
        /// The size of the union of the constrained children (measured from the origin of the
        /// client area) plus the insets.
        /// </summary>
        protected override SizeF? CalculatePreferredSize(IFigure container, float wHint, float hHint) {
            RectangleF union = RectangleF.Empty;
            foreach (IFigure child in container.Children) {
                RectangleF? r = GetBounds(child);
                if (r.HasValue) {
                    union = RectangleF.Union(union, r.Value);
                }
            }
            return union.Size + container.Insets.Size;
        }

        /// <inheritdoc />
        public override void Layout(IFigure container) {
            PointF origin = container.ClientArea.Location;
            foreach (IFigure child in container.Children) {
                RectangleF? r = GetBounds(child);
                if (r.HasValue) {
                    RectangleF bounds = r.Value;
                    bounds.Offset(origin);
                    child.Bounds = bounds;
                }
            }
        }
    }
}
