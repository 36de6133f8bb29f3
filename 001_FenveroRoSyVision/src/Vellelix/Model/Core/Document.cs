/*
 * Wraps a native drawing handle as an IDocument. Properties and queries pass VellelixHandle to
 * native functions and turn the element numbers (Isn) they return into element lists through one
 * shared loader. Box search fills a native collection through the AddIsn callback, while point
 * pick and dependency search fill it directly. On failure the collection is disposed and the
 * exception rethrown. The display-options handle is created on first access and released in
 * Dispose, which also clears VellelixHandle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.Util;
using Fenvero.Util.Logging;
using CLG_BOX_T = Fenvero.RoSyVision.Vellelix.Extern.Clg.CLG_BOX_T;

namespace Fenvero.RoSyVision.Vellelix.Model.Core {

    public class Document : IDocument, IDisposable {

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Orders elements by ascending DisplayPriority and breaks ties by Isn, so priority 2 sorts
        /// before priority 5, and two elements with priority 3 and Isns 10 and 7 give 10 - 7 = 3,
        /// putting Isn 7 first.
        /// </summary>
        private sealed class DisplayPriorityComparer : IComparer<IElement> {
            public int Compare(IElement x, IElement y) {
                // If either element is not geometric, both are ordered by Isn alone and any
                // priority is ignored.
                if (!(x is IGeometricElement && y is IGeometricElement)) {
                    return ((Element) x).Isn - ((Element) y).Isn;
                }
                IGeometricElement element1 = (IGeometricElement) x;
                IGeometricElement element2 = (IGeometricElement) y;
                if (element1.DisplayPriority > element2.DisplayPriority) {
                    return 1;
                }
                if (element1.DisplayPriority < element2.DisplayPriority) {
                    return -1;
                }
                return ((Element) x).Isn - ((Element) y).Isn;
            }
        }

        private IntPtr aspectHandle = IntPtr.Zero;

        /// <summary>
        /// Gets or sets a document handle for the native code.
        /// </summary>
        /// <value>The vellelix handle.</value>
        public IntPtr VellelixHandle { get; set; }

        /// <summary>
        /// Gets or sets the document name
        /// </summary>
        public virtual string Name {
            get {
                // The native call writes the drawing name into this builder; any error code other
                // than NOERR makes the getter return null instead of a partial name.
                StringBuilder sb = new StringBuilder( 64 );
                int ret = Imis.imis_getdrawingname( VellelixHandle, sb );
                if ( ret != ErrorCode.NOERR ) {
                    return null;
                }
                return sb.ToString();
            }
            // The name can only be read from the native drawing, so assignment always throws.
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Gets all elements of the document.
        /// </summary>
        /// <value>The elements.</value>
        public IList<IElement> Elements {
            get {
                // Each access builds a new collection of the file's element numbers and a new
                // list; nothing is cached between calls.
                IsnFileCollection isns = new IsnFileCollection( VellelixHandle );
                return IsnCollectionToElementsList( isns );
            }
        }

        /// <summary>
        /// Gets the handle for the aspect for the display options.
        /// </summary>
        /// <value>The ascpect handle.</value>
        public virtual IntPtr AscpectHandle {
            get {
                // IntPtr.Zero means the options were never created or were released by Dispose, so
                // the next read creates them again.
                if (aspectHandle == IntPtr.Zero) {
                    IntPtr ptr;
                    int err = Imis.imis_initdisopts( VellelixHandle, null, null, null, -1, out ptr );
                    if ( err != ErrorCode.NOERR ) {
                        // An error with no handle returned throws. An error with a usable handle
                        // is only logged as a warning, and that handle is kept.
                        if ( ptr == IntPtr.Zero ) {
                            throw new ErrorCodeException( err );
                        }
                        if ( log.IsWarnEnabled ) {
                            log.Warn( new ErrorCodeException( err ).ToString() );
                        }
                    }
                    aspectHandle = ptr;
                }
                return aspectHandle;
            }
            set {
                // Whatever handle is stored here is the one Dispose later passes to
                // imis_enddispopts.
                aspectHandle = value;
            }
        }


        /// <summary>
        /// Gets the VELLELIX file bounds. Mm for VELLELIX, px for DMB.
        /// </summary>
        /// <value>The bounds of the document.</value>
        public virtual IRectangle Bounds {
            get {
                CLG_BOX_T bounds, elementBounds;
                // Both boxes are read on every access even though only the set bounds are
                // returned; ElementBounds does the same for the other box.
                ReadBounds( out bounds, out elementBounds );
                return GeometryConverter.ToIRectangle( bounds );
            }
        }

        /// <summary>
        /// Gets minimum and maximum coordinates of all elements in the file, the bounds
        /// differ from document boundaries if something exists outside the boundary.
        /// </summary>
        /// <value>The document element bounds.</value>
        public virtual IRectangle ElementBounds {
            get {
                CLG_BOX_T bounds, elementBounds;
                ReadBounds( out bounds, out elementBounds );
                return GeometryConverter.ToIRectangle( elementBounds );
            }
        }


        /// <summary>
        /// The reference of the drawing in mm per meter of reality.
        /// </summary>
        /// <value>The reference scale.</value>
        public virtual double ReferenceScale {
            get {
                double value;
                VellelixDef.vellelix_inqbmst( VellelixHandle, out value );
                return value;
            }
        }

        internal void ReadBounds(out CLG_BOX_T bounds, out CLG_BOX_T elementBounds) {
            // Without a native handle no call is made, and both outputs are default-initialized
            // boxes.
            if (VellelixHandle == IntPtr.Zero) {
                bounds = new CLG_BOX_T();
                elementBounds = bounds;
                return;
            }

            // The native function returns the element box first and the set bounds second, the
            // reverse of this method's parameter order.
            ErrorCodeException.ThrowOnError( VellelixDef.vellelix_inqboxes( VellelixHandle, out elementBounds, out bounds ) );

            if ( log.IsDebugEnabled ) {
                log.Debug( "Is: " + elementBounds + ", Set: " + bounds );
            }
        }

        internal IList<IElement> IsnCollectionToElementsList<TUser>(IsnCollection<TUser> isnCollection) {
            // The Isns are copied into an integer list and paired with the document's loader,
            // which turns each number into an element.
            return new LazyLoadElementsList( CollectionsUtil.ToIList<int>( isnCollection ), VellelixElementLoader );
        }

        private VellelixElementLoader vellelixElementLoader;

        public VellelixElementLoader VellelixElementLoader {
            get {
                // The loader is created on first use with the handle value current at that moment.
                // The handle must be set before then, and a later change of VellelixHandle does
                // not reach an existing loader.
                if (vellelixElementLoader == null) {
                    vellelixElementLoader = new CachedVellelixElementLoader( VellelixHandle );
                    vellelixElementLoader.Document = this;
                }
                return vellelixElementLoader;
            }
            set => vellelixElementLoader = value;
        }

        public virtual IList<IElement> GetElements(IRectangle bounds) {
            CLG_BOX_T boxBounds = GeometryConverter.ToClgBox( bounds );

            // Each entry stores an int user value next to its Isn, which AddIsn fills with the
            // element's connect value.
            IsnCollection<int> isns = new IsnCollection<int>( VellelixHandle );
            try {
                // The GCHandle lets the native callback recover this managed collection from a
                // plain IntPtr. It is freed once ibld_box returns, so the callback may only run
                // during that call.
                GCHandle gcHandle = GCHandle.Alloc(isns);
                Icol.icol_userkey(isns.CollectionHandle, 0, 0);
                try {
                    // ibld_box reports elements found in the box through AddIsn, which adds each
                    // one to isns by way of the GCHandle passed as the parameter.
                    ErrorCodeException.ThrowOnError(
                        Ibld.ibld_box(
                            VellelixHandle,
                            0,
                            ref boxBounds,
                            IntPtr.Zero,
                            IntPtr.Zero,
                            0,
                            0,
                            out _,
                            null,
                            IntPtr.Zero,
                            (IntPtr)gcHandle,
                            AddIsn
                        ));
                } finally {
                    gcHandle.Free();
                }

                // On success the collection is not disposed here, because it backs the returned
                // list.
                IList<IElement> elements = IsnCollectionToElementsList( isns );

                if ( log.IsDebugEnabled ) {
                    log.Debug( bounds + ": " + elements.Count + " Elements." );
                }

                return elements;
            } catch {
                isns.Dispose();
                throw;
            }
        }

        public virtual IList<IElement> FindElements(IPoint point) {
            // A zero tolerance means the pick is made at the exact point.
            return FindElements( point, 0 );
        }

        public virtual IList<IElement> FindElements(IPoint point, double tolerance) {
            int act;
            IsnCollection isns = new IsnCollection( VellelixHandle );
            try {
                // The picked element numbers are written straight into the collection; the act
                // output is not used afterwards.
                ErrorCodeException.ThrowOnError(
                    Igma.igma_pickelem(
                        VellelixHandle,
                        IntPtr.Zero,
                        point.X,
                        point.Y,
                        tolerance,
                        1,
                        1,
                        out act,
                        isns.CollectionHandle
                    )
                );
                return IsnCollectionToElementsList( isns );

            } catch (Exception) {
                isns.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Native callback used by GetElements. It gets the collection back from the GCHandle in
        /// parameters, reads the element's display options and stores the connect value with the
        /// Isn. Any error throws; otherwise NOERR lets the search continue.
        /// </summary>
        private int AddIsn(ref IntPtr sgdfile, ref int isn, ref int msgopt, IntPtr parameters, ref IntPtr i_acctest, ref IntPtr i_context) {
            GCHandle gcHandle = GCHandle.FromIntPtr( parameters );
            IsnCollection<int> isns = (IsnCollection<int>) gcHandle.Target;
            ErrorCodeException.ThrowOnError( Igsl.igsl_inqdispopt( VellelixHandle, isn, out int connect, out int mode ) );
            isns.Add( isn, connect );
            return ErrorCode.NOERR;
        }

        public virtual double ConvertMilimeterToPixel(double mm) {
            double refScale = ReferenceScale;
            // A zero reference scale returns the input unchanged. Otherwise, with refScale 0.5 and
            // 100 mm, the result is 100 / (0.5 * 1000) = 0.2.
            if ( refScale == 0 ) {
                return mm;
            }
            return mm / ( refScale * 1000 );
        }


        public virtual IList<IElement> GetDependentElements(IList<IElement> elements) {
            // Empty input gives an empty list without touching native code.
            if ( CollectionsUtil.IsEmpty( elements ) ) {
                return CollectionsUtil.EmptyList<IElement>();
            }
            if ( elements.Count > 1 ) {
                // Only a single element is supported; two or more always throw.
                throw new NotImplementedException( "Only implemented for 1 element" );
            }
            // The element must be this assembly's Element, because its Isn is passed to the native
            // traversal.
            Element element = elements[ 0 ] as Element;
            if ( element == null ) {
                throw new ArgumentException( "Invalid element" );
            }
            IsnCollection isns = new IsnCollection( VellelixHandle );
            try {

                // The native traversal writes comment text into this builder, and that text is
                // logged at info level on success.
                StringBuilder comments = new StringBuilder( 256 );
                ErrorCodeException.ThrowOnError(
                    Igma.igma_travsupgeo(
                        VellelixHandle,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        element.Isn,
                        1,
                        1,
                        1,
                        1,
                        1,
                        0,
                        isns.CollectionHandle,
                        comments
                    )
                );
                log.Info( comments );
                return IsnCollectionToElementsList( isns );
            } catch (Exception) {
                isns.Dispose();
                throw;
            }
        }

        public void Dispose() {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        ~Document() {
            Dispose( false );
        }

        protected virtual void Dispose(bool disposing) {
            // Loaded elements are disposed only during explicit disposal, and only when the loader
            // is a TrackingVellelixElementLoader, since the finalizer must not touch other managed
            // objects.
            if ( disposing ) {
                // Dispose all loaded elements if loader is tracking
                TrackingVellelixElementLoader trackingLoader = vellelixElementLoader as TrackingVellelixElementLoader;
                if ( trackingLoader != null ) {
                    foreach ( IElement element in trackingLoader.LoadedElements ) {
                        element.Dispose();
                    }
                }
            }
            // The display options are released on both paths, including the finalizer, and the
            // field is reset so a second Dispose does not end them again.
            if ( aspectHandle != IntPtr.Zero ) {
                Imis.imis_enddispopts( aspectHandle );
                aspectHandle = IntPtr.Zero;
            }
            // Only the reference is cleared; no native call is made for the document handle here.
            VellelixHandle = IntPtr.Zero;
        }
    }
}
