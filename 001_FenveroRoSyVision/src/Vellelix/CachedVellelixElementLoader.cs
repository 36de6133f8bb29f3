/*
 * Loads elements by number through the tracking base loader and keeps each result in a cache, so
 * later requests for the same number return the stored element.
 */
using System;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Vellelix
{
    class CachedVellelixElementLoader : TrackingVellelixElementLoader
    {
        private DictionaryCache<int, IElement> elementsCache = new DictionaryCache<int,IElement>();
        public CachedVellelixElementLoader(IntPtr vellelixHandle)
            : base(vellelixHandle) { }

        public override IElement LoadElement(int isn)
        {
            IElement data;
            if (!elementsCache.TryGetValue(isn, out data))
            {
                // Only a cache miss reaches the base loader.
                data = base.LoadElement(isn);
                elementsCache.Add(isn, data);
            }
            return data;
        }
    }
}
