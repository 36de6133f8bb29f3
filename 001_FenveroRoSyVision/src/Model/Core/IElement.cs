using System;
using Fenvero.RoSyVision.Etka.Vellelix.Extern;

namespace Fenvero.RoSyVision.Model.Core
{
    /// <summary>
    /// Represents an abstract element, which may have a visual representation.
    /// </summary>
    public interface IElement : IDisposable
    {
        /// <summary>
        /// Gets or sets the <see cref="IDocument"/> instance within the current element is contained. 
        /// </summary>
        /// <value>
        /// An instance of type <see cref="IDocument"/> within the current element is contained. 
        /// </value>
        IDocument Document { get; set; }
    }
}
