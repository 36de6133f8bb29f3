/*
 * Turns a list of integer keys into a list of IElement values: when the base LazyMappingList calls
 * MapToTarget, the key goes to the loader given to the constructor. Disposing passes on to the key
 * list if that list is disposable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.Util.Collections;

namespace Fenvero.RoSyVision.Vellelix.Model {
    public class LazyLoadElementsList : LazyMappingList<IElement, Int32>, IDisposable {
        private VellelixElementLoader vellelixElementLoader;

        public LazyLoadElementsList(IList<int> isnCollection, VellelixElementLoader vellelixElementLoader) : base(isnCollection) {
            this.vellelixElementLoader = vellelixElementLoader;
        }

        protected VellelixElementLoader VellelixElementLoader {
            get { return vellelixElementLoader; }
        }

        protected override IElement MapToTarget(int isn) {
            return VellelixElementLoader.LoadElement(isn);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~LazyLoadElementsList() {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // This runs only on explicit Dispose, so the finalizer never touches the key list.
                if (SourceList is IDisposable) ((IDisposable) SourceList).Dispose();
            }
        }
    }
}
