using System;
using log4net;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Impl.Core;
using Fenvero.RoSyVision.Vellelix.Extern;

namespace Fenvero.RoSyVision.Vellelix.Model.Core {
    /// <summary>
    /// One drawing element, identified inside its document by Isn.
    /// </summary>
    public class Element : VisionObject, IElement, IDisposable {

        /// <summary>
        /// Gets or sets the element's enclosing document.
        /// </summary>
        /// <value>The document.</value>
        public IDocument Document {
            get;
            set;
        }

        /// <summary>
        /// Gets the VELLELIX document.
        /// </summary>
        /// <value>The VELLELIX document.</value>
        public Document VellelixDocument {
            get {
                // Null when the document is not an VELLELIX Document, and VellelixHandle then is
                // IntPtr.Zero.
                return Document as Document;
            }
        }

        /// <summary>
        /// Gets the native document handle based on <see cref="VellelixDocument"/>.
        /// </summary>
        /// <value>The instance of the file.</value>
        public IntPtr VellelixHandle {
            get {
                Document document = VellelixDocument;
                return document == null ? IntPtr.Zero : document.VellelixHandle;
            }
        }

        /// <summary>
        /// Also used by the display-priority comparer as the final tie-breaker.
        /// </summary>
        public int Isn { get; set; }

        public int Discr { get; set; }

        public override string ToString() {
            return base.ToString() + " (Isn: " + Isn + ")";
        }

        #region IDisposable Members

        public void Dispose() {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        ~Element() {
            Dispose( false );
        }

        /// <summary>
        /// Empty hook for subclasses. It is called with false from the finalizer, where only native
        /// resources may be touched.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
        }
        #endregion

    }
}
