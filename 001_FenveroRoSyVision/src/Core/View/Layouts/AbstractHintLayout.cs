using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Layouts
{
    /// <summary>
    /// Base of layouts whose sizes depend on the width and height hints. Minimum and preferred
    /// sizes are cached until Invalidate, or until a hint changes on an axis the layout is
    /// sensitive to. Constraints are ignored unless a subclass keeps them.
    /// </summary>
    public abstract class AbstractHintLayout : ILayoutManager {
        private SizeF? minimumSize;
        private SizeF? preferredSize;
        private SizeF minimumHint = new SizeF(-1, -1);
        private SizeF preferredHint = new SizeF(-1, -1);

        public virtual object GetConstraint(IFigure child) {
            return null;
        }

        public virtual void SetConstraint(IFigure child, object constraint) {
            Invalidate();
        }

        public virtual void Remove(IFigure child) {
            Invalidate();
        }

        public virtual void Invalidate() {
            minimumSize = null;
            preferredSize = null;
        }

        public SizeF? GetMinimumSize(IFigure container, float wHint, float hHint) {
            if (IsFlushed(container, ref minimumHint, wHint, hHint)) {
                minimumSize = null;
            }
            if (!minimumSize.HasValue) {
                minimumSize = CalculateMinimumSize(container, wHint, hHint);
            }
            return minimumSize;
        }

        public SizeF? GetPreferredSize(IFigure container, float wHint, float hHint) {
            if (IsFlushed(container, ref preferredHint, wHint, hHint)) {
                preferredSize = null;
            }
            if (!preferredSize.HasValue) {
                preferredSize = CalculatePreferredSize(container, wHint, hHint);
            }
            return preferredSize;
        }

        /// <summary>
        /// A changed hint drops the cached size only on a sensitive axis; the new hints are kept.
        /// </summary>
        private bool IsFlushed(IFigure container, ref SizeF cachedHint, float wHint, float hHint) {
            bool flush = cachedHint.Width != wHint && IsSensitiveHorizontally(container);
            flush |= cachedHint.Height != hHint && IsSensitiveVertically(container);
            if (flush) {
                cachedHint = new SizeF(wHint, hHint);
            }
            return flush;
        }

        /// <summary>
        /// Defaults to the preferred size.
        /// </summary>
        protected virtual SizeF? CalculateMinimumSize(IFigure container, float wHint, float hHint) {
            return GetPreferredSize(container, wHint, hHint);
        }

        protected abstract SizeF? CalculatePreferredSize(IFigure container, float wHint, float hHint);

        protected virtual bool IsSensitiveHorizontally(IFigure container) {
            return true;
        }

        protected virtual bool IsSensitiveVertically(IFigure container) {
            return true;
        }

        public abstract void Layout(IFigure container);
    }
}
