using System;
using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Model.Core
{
    /// <summary>
    /// Represents an aggregation of elements.
    /// </summary>
    public interface IDocument : IDisposable
    {
        /// <summary>
        /// Gets or sets the name of the current document.
        /// </summary>
        /// <value>
        /// The name of the current document.
        /// </value>
        /// <remarks>
        /// The default value for the document name is a string with length zero.
        /// For the name of the document should not be set to <value>null</value>.
        /// </remarks>
        string Name { get; set; }

        /// <summary>
        /// Gets the bounds of the current document.
        /// </summary>
        /// <value>
        /// The bounds of the current document.
        /// </value>
        /// <remarks>
        /// If a document contains no elements the returned value is an empty rectangle.
        /// </remarks>
        IRectangle Bounds { get; }

        /// <summary>
        /// Gets the element extent of the current document.
        /// </summary>
        /// <value>
        /// The element extent of the current document.
        /// </value>
        /// <remarks>
        /// If a document contains no elements, the returned value is an empty rectangle.
        /// </remarks>
        IRectangle ElementBounds { get; }


        /// <summary>
        /// Gets the elements of the current document.
        /// </summary>
        /// <value>
        /// The elements of the current document.
        /// </value>
        /// <remarks>
        /// Implementers should take care that the order elements stays constant.
        /// Modifications of the order of the elements contained in the document should only be possible by using other methods.
        /// The list of the document is used by figures of a document editing framework to present the document.
        /// Therefore the order of the elements is directly used to reference and present elements.
        /// Changes to the order deduces and implies that the document is modified and thus a change
        /// to the order causes an undo/redo operation which has no effect on the visible document. In this sense the change to the order is unnecessary.
        /// </remarks>
        IList<IElement> Elements { get; }

        /// <summary>
        /// Gets the elements of the document which are contained within the specified <paramref name="bounds"/>.
        /// </summary>
        /// <param name="bounds">The area in which the returned <see cref="IElement"/> objects are enclosed.</param>
        /// <returns>A collection of elements which are contained within the specified <paramref name="bounds"/>.</returns>
        IList<IElement> GetElements( IRectangle bounds );

        /// <summary>
        /// Finds all elements which hit the specified <paramref name="point"/>.
        /// </summary>
        /// <param name="point">The point to test for hit detection.</param>
        /// <returns>A collection whose elements hit the specified point.</returns>
        IList<IElement> FindElements( IPoint point );

        /// <summary>
        /// Finds all elements which hit the specified <paramref name="point"/> with the given mouse precision.
        /// </summary>
        /// <param name="point">The point to test for hit detection.</param>
        /// <param name="tolerance">The double value representing the mouse precision.</param>
        /// <returns>A collection whose elements hit the specified point.</returns>
        IList<IElement> FindElements( IPoint point, double tolerance );

        /// <summary>
        /// calls the method GetDependentElements
        /// </summary>
        /// <param name="elements">selected elements</param>
        /// <returns>list of dependent Elements</returns>
        IList<IElement> GetDependentElements( IList<IElement> elements );
    }
}
