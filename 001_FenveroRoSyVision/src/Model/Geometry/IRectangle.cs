using System;
using System.Diagnostics;

namespace Fenvero.RoSyVision.Model.Geometry
{
    /// <summary>
    /// Declares an interface for a rectangle.
    /// </summary>
    /// <remarks>
    /// The interface achieves the same functionality as e.g. <code>Rectangle</code>, <code>RectangleF</code> or <code>Rect</code> defined in WinForms or WPF. But it decouples the model from rendering platforms and simplifies the client.
    /// </remarks>
    public interface IRectangle : ICloneable
    {
        /// <summary>
        /// Gets or sets the x-coordinate of the left boundary of this rectangle.
        /// </summary>
        /// <value>The x-coordinate of the left boundary of this rectangle.</value>
        double X { get; set; }

        /// <summary>
        /// Gets or sets the y-coordinate of the top boundary of this rectangle.
        /// </summary>
        /// <value>The y-coordinate of the top boundary of this rectangle.</value>
        double Y { get; set; }

        /// <summary>
        /// Gets or sets the width of this rectangle.
        /// </summary>
        /// <value>The width of this rectangle.</value>
        double Width { get; set; }

        /// <summary>
        /// Gets or sets the height of this rectangle.
        /// </summary>
        /// <value>The height of this rectangle.</value>
        double Height { get; set; }

        /// <summary>
        /// Gets the x-coordinate of the left boundary of this rectangle.
        /// </summary>
        /// <value>The x-coordinate of the left boundary of this rectangle.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double Left { get; }

        /// <summary>
        /// Gets the x-coordinate of the right boundary of this rectangle.
        /// </summary>
        /// <value>The x-coordinate of the right boundary of this rectangle.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double Right { get; }

        /// <summary>
        /// Gets the y-coordinate of the top boundary of this rectangle.
        /// </summary>
        /// <value>The y-coordinate of the top boundary of this rectangle.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double Top { get; }

        /// <summary>
        /// Gets the y-coordinate of the bottom boundary of this rectangle.
        /// </summary>
        /// <value>The y-coordinate of the bottom boundary of this rectangle.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double Bottom { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>.</value>
        bool IsEmpty { get; }

        /// <summary>
        /// Gets or sets the coordinate representing the left upper corner of this rectangle.
        /// </summary>
        /// <value>The coordinate representing the left upper corner of this rectangle.</value>
        IPoint Location { get; set; }

        /// <summary>
        /// Gets or sets the size of this rectangle.
        /// </summary>
        /// <value>The size of this rectangle.</value>
        ISize Size { get; set; }

        /// <summary>
        /// Gets the point which represents the center of this rectangle.
        /// </summary>
        /// <value>The center of this rectangle.</value>
        IPoint Center { get; }

        /// <summary>
        /// Determines whether the specified coordinate is contained in this rectangle.
        /// </summary>
        /// <param name="point">The point to test.</param>
        /// <returns><c>true</c> if the point is contained in this rectangle; otherwise, <c>false</c>.</returns>
        bool Contains(IPoint point);

        /// <summary>
        /// Determines whether a coordinate represented by the specified x- and y-coordinate is contained in this rectangle.
        /// </summary>
        /// <param name="x">x-coordinate of the point to test.</param>
        /// <param name="y">y-coordinate of the point to test.</param>
        /// <returns><c>true</c> if the point is contained in this rectangle; otherwise, <c>false</c>.</returns>
        bool Contains(double x, double y);

        /// <summary>
        /// Determines whether the specified rectangle is contained in this rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle to test.</param>
        /// <returns>
        /// 	<c>true</c> if the rectangle is contained in this rectangle; otherwise, <c>false</c>.
        /// </returns>
        bool Contains(IRectangle rectangle);

        /// <summary>
        /// Determines whether this rectangle intersects with the specified rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle to test.</param>
        /// <returns>
        /// 	<c>true</c> if this instance intersects with the specified rectangle; otherwise, <c>false</c>.
        /// </returns>
        bool IntersectsWith(IRectangle rectangle);

        /// <summary>
        /// Sets the a rectangle to the rectangle representing the intersection of this rectangle with the specified rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle to intersect with.</param>
        void Intersect(IRectangle rectangle);

        /// <summary>
        /// Sets this rectangle to the bounding rectangle of the union of this rectangle with the specified rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle to unite with.</param>
        void Union(IRectangle rectangle);

        /// <summary>
        /// Adjusts the location of this rectangle by the specified amount.
        /// </summary>
        /// <param name="offsetVector">The amount and direction to move this rectangle.</param>
        void Offset(IVector offsetVector);

        /// <summary>
        /// Adjusts the location of this rectangle by the specified amount.
        /// </summary>
        /// <param name="offsetX">The horizontal location to move this rectangle.</param>
        /// <param name="offsetY">The vertical location to move this rectangle.</param>
        void Offset(double offsetX, double offsetY);

        /// <summary>
        /// Adjusts the size of this rectangle by increasing its width and height by the specified amount.
        /// </summary>
        /// <param name="size">The amount to increase or decrease the size of this rectangle.</param>
        void Inflate(ISize size);

        /// <summary>
        /// Adjusts the size of this rectangle by increasing its width and height by the specified amount.
        /// </summary>
        /// <param name="width">The amount to increase or decrease the width.</param>
        /// <param name="height">The amount to increase or decrease the height.</param>
        void Inflate(double width, double height);

        /// <summary>
        /// Sets this rectangle to be the extent of the transformation of this instance by the specified matrix.
        /// </summary>
        /// <param name="matrix">The matrix used for transformation.</param>
        void Transform(IMatrix matrix);

        /// <summary>
        /// Scales this rectangle by the specified scale factor.
        /// </summary>
        /// <param name="scaleFactor">The factor to scale this rectangle by.</param>
        void Scale(double scaleFactor);

        /// <summary>
        /// Scales the axis-aligned rectangle by the specified scale factor.
        /// </summary>
        /// <param name="scaleX">The factor to scale this rectangle by in horizontal direction.</param>
        /// <param name="scaleY">The factor to scale this rectangle by in vertical direction.</param>
        void Scale(double scaleX, double scaleY);
    }
}
