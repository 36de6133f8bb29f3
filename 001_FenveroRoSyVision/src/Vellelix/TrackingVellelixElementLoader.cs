using System;
using System.Collections.Generic;
using Fenvero.RoSyVision.Model;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;

using Fenvero.RoSyVision.Model.Graphics;
using Microsoft.Win32.SafeHandles;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix
{
    class TrackingVellelixElementLoader : VellelixElementLoader
    {

        public TrackingVellelixElementLoader(IntPtr vellelixHandle)
            : base(vellelixHandle) { }

        /// <summary>
        /// Weak references let loaded elements be garbage-collected while still being reused as
        /// long as something else holds them.
        /// </summary>
        private IDictionary<int, WeakReference> trackedElements;
        /// <summary>
        /// Gets or sets the tracked elements.
        /// </summary>
        /// <value>The tracked elements.</value>
        public IDictionary<int, WeakReference> TrackedElements {
            get
            {
                if (trackedElements == null)
                {
                    trackedElements = new Dictionary<int,WeakReference>();
                }
                return trackedElements;
            }
            set { trackedElements = value; }
        }

        /// <summary>
        /// Gets the loaded elements.
        /// </summary>
        /// <value>The loaded elements.</value>
        public IList<IElement> LoadedElements
        {
            get
            {
                IList<IElement> loadedElements = new List<IElement>();
                foreach (WeakReference weakRef in TrackedElements.Values)
                {
                    // Dead entries are skipped here but left in the dictionary, and LoadElement
                    // removes them. The target is read once, as it can be collected at any time.
                    IElement element = weakRef.Target as IElement;
                    if (element != null)
                    {
                        loadedElements.Add(element);
                    }
                }
                return loadedElements;
            }
        }

        public override IElement LoadElement(int isn)
        {
            WeakReference weakRef;
            if (TrackedElements.TryGetValue(isn,out weakRef))
            {
                // The target is read once, since it can be collected right after an IsAlive check.
                IElement tracked = weakRef.Target as IElement;
                if (tracked != null)
                {
                    return tracked;
                }
                TrackedElements.Remove(isn);
            }


            IElement element = base.LoadElement(isn);
            // A null result from the base loader is also tracked, under a reference that is
            // already dead.
            TrackedElements[isn] = new WeakReference(element);

            return element;
        }
    }
}
