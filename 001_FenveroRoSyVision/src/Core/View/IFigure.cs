using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvero.RoSyVision.Core.View
{
    /// <summary>
    /// Represents a figure which is part of a tree of figures and may be laid out.
    /// </summary>
    public interface IFigure : ISimpleFigure, IDisposable
    {
        /// <summary>
        /// Gets or sets the border of this figure.
        /// </summary>
        IBorder Border { get; set; }

        /// <summary>
        /// Gets or sets the bounds of this figure.
        /// </summary>
        RectangleF Bounds { get; set; }

        /// <summary>
        /// Gets or sets the location of this figure.
        /// </summary>
        PointF Location { get; set; }

        /// <summary>
        /// Gets or sets the maximum size of this figure.
        /// </summary>
        SizeF MaximumSize { get; set; }

        /// <summary>
        /// Gets or sets the minimum size of this figure.
        /// </summary>
        SizeF MinimumSize { get; set; }

        /// <summary>
        /// Gets or sets the preferred size of this figure.
        /// </summary>
        SizeF PreferredSize { get; set; }

        /// <summary>
        /// Gets or sets the size of this figure.
        /// </summary>
        SizeF Size { get; set; }

        /// <summary>
        /// Gets or sets the tool tip of this figure.
        /// </summary>
        string ToolTip { get; set; }

        /// <summary>
        /// Gets the insets of this figure.
        /// </summary>
        Geometry.Insets Insets { get; }

        /// <summary>
        /// Gets the children of this figure.
        /// </summary>
        IList<IFigure> Children { get; }

        /// <summary>
        /// Gets the area available for the children of this figure.
        /// </summary>
        RectangleF ClientArea { get; }

        /// <summary>
        /// Gets or sets the layout manager of this figure.
        /// </summary>
        ILayoutManager LayoutManager { get; set; }

        /// <summary>
        /// Gets the update manager of this figure.
        /// </summary>
        UpdateManager UpdateManager { get; }

        /// <summary>
        /// Gets a value indicating whether this figure defines its own coordinate system.
        /// </summary>
        bool IsCoordinateSystem { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this figure is enabled.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this figure is opaque.
        /// </summary>
        bool IsOpaque { get; set; }

        /// <summary>
        /// Gets a value indicating whether this figure is showing.
        /// </summary>
        bool IsShowing { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this figure is visible.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Occurs when this figure has been moved.
        /// </summary>
        event FigureEventHandler FigureMoved;

        /// <summary>
        /// Occurs when this figure is validated.
        /// </summary>
        event FigureEventHandler Validating;

        /// <summary>
        /// Adds the specified figure as child.
        /// </summary>
        void Add( IFigure figure );

        /// <summary>
        /// Adds the specified figure as child at the specified index.
        /// </summary>
        void Add( IFigure figure, int index );

        /// <summary>
        /// Adds the specified figure as child with the specified constraint.
        /// </summary>
        void Add( IFigure figure, object constraint );

        /// <summary>
        /// Adds the specified figure as child with the specified constraint at the specified index.
        /// </summary>
        void Add( IFigure figure, object constraint, int index );

        /// <summary>
        /// Notifies this figure that it has been added to a parent.
        /// </summary>
        void AddNotify();

        /// <summary>
        /// Determines whether the specified coordinate is contained in this figure.
        /// </summary>
        bool ContainsPoint( float x, float y );

        /// <summary>
        /// Determines whether the specified point is contained in this figure.
        /// </summary>
        bool ContainsPoint( PointF point );

        /// <summary>
        /// Finds the figure at the specified coordinate.
        /// </summary>
        IFigure FindFigureAt( float x, float y );

        /// <summary>
        /// Finds the figure at the specified point.
        /// </summary>
        IFigure FindFigureAt( PointF point );

        /// <summary>
        /// Finds the figure at the specified coordinate, excluding the figures of the specified collection.
        /// </summary>
        IFigure FindFigureAtExcluding( float x, float y, ICollection<IFigure> collection );

        /// <summary>
        /// Finds the figure at the specified coordinate using the specified search.
        /// </summary>
        IFigure FindFigureAt( float x, float y, ITreeSearch search );

        /// <summary>
        /// Determines whether this figure intersects with the specified rectangle.
        /// </summary>
        bool Intersects( RectangleF rect );

        /// <summary>
        /// Gets the minimum size of this figure for the specified hints.
        /// </summary>
        SizeF GetMinimumSize( float wHint, float hHint );

        /// <summary>
        /// Gets the preferred size of this figure for the specified hints.
        /// </summary>
        SizeF GetPreferredSize( float wHint, float hHint );

        /// <summary>
        /// Invalidates this figure.
        /// </summary>
        void Invalidate();

        /// <summary>
        /// Invalidates this figure and all its children.
        /// </summary>
        void InvalidateTree();

        /// <summary>
        /// Removes the specified child figure.
        /// </summary>
        void Remove( IFigure figure );

        /// <summary>
        /// Notifies this figure that it is removed from its parent.
        /// </summary>
        void RemoveNotify();

        /// <summary>
        /// Requests a repaint of the specified area.
        /// </summary>
        void Repaint( float x, float y, float width, float height );

        /// <summary>
        /// Requests a repaint of the specified area.
        /// </summary>
        void Repaint( RectangleF rect );

        /// <summary>
        /// Invalidates this figure and requests a new validation.
        /// </summary>
        void Revalidate();

        /// <summary>
        /// Sets the size of this figure.
        /// </summary>
        void SetSize( float width, float height );

        /// <summary>
        /// Moves this figure by the specified amount.
        /// </summary>
        void Translate( float dx, float dy );

        /// <summary>
        /// Validates this figure.
        /// </summary>
        void Validate();

        /// <summary>
        /// Sets the constraint of the specified child figure.
        /// </summary>
        void SetConstraint( IFigure child, object constraint );

        /// <summary>
        /// Creates the transformation from this figure to its client area.
        /// </summary>
        Matrix CreateClientTransformation();

        /// <summary>
        /// Creates the transformation from this figure to absolute coordinates.
        /// </summary>
        Matrix CreateAbsoluteTransformation();

        /// <summary>
        /// Translates the specified rectangle from the coordinates of the parent.
        /// </summary>
        RectangleF TranslateFromParent( RectangleF r );

        /// <summary>
        /// Translates the specified rectangle to absolute coordinates.
        /// </summary>
        RectangleF TranslateToAbsolute( RectangleF r );

        /// <summary>
        /// Translates the specified rectangle to the coordinates of the parent.
        /// </summary>
        RectangleF TranslateToParent( RectangleF r );

        /// <summary>
        /// Translates the specified rectangle from absolute to relative coordinates.
        /// </summary>
        RectangleF TranslateToRelative( RectangleF r );
    }
}
