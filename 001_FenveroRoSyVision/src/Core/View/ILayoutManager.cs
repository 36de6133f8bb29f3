using System.Drawing;

namespace Fenvero.RoSyVision.Core.View
{
    /// <summary>
    /// Represents a strategy for laying out the children of a figure.
    /// </summary>
    public interface ILayoutManager
    {
        /// <summary>
        /// Gets the constraint of the specified child.
        /// </summary>
        object GetConstraint( IFigure child );

        /// <summary>
        /// Gets the minimum size of the specified container for the specified hints.
        /// </summary>
        SizeF? GetMinimumSize( IFigure container, float wHint, float hHint );

        /// <summary>
        /// Gets the preferred size of the specified container for the specified hints.
        /// </summary>
        SizeF? GetPreferredSize( IFigure container, float wHint, float hHint );

        /// <summary>
        /// Invalidates the cached layout information.
        /// </summary>
        void Invalidate();

        /// <summary>
        /// Lays out the children of the specified container.
        /// </summary>
        void Layout( IFigure container );

        /// <summary>
        /// Removes the specified child from the layout.
        /// </summary>
        void Remove( IFigure child );

        /// <summary>
        /// Sets the constraint of the specified child.
        /// </summary>
        void SetConstraint( IFigure child, object constraint );
    }
}
