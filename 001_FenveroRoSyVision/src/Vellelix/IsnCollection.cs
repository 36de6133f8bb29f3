using System;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Vellelix
{
    public class IsnCollection : IsnCollection<object>
    {
        public IsnCollection(IntPtr vellelixHandle)
            : base(vellelixHandle)
        {

        }

        /// <summary>
        /// This collection stores no user data per item.
        /// </summary>
        protected override int LengthUserData
        {
            get { return 0; }
        }

        /// <summary>
        /// The user data is dropped and only the ISN is added.
        /// </summary>
        public override void Add(int item, object userData)
        {
            Add(item);
        }


        /// <summary>
        /// Creates a new <see cref="IsnCollection"/> from an existing collection handle.
        /// </summary>
        /// <param name="collectionHandle">The collection handle.</param>
        /// <returns>The new <see cref="IsnCollection"/>.</returns>
        /// <remarks>
        /// The <see cref="IsnCollection"/> is initialized with an existing
        /// <see cref="RoSyVision.Vellelix.Extern.IsnCollection"/> handle.
        /// The existing <see cref="RoSyVision.Vellelix.Extern.IsnCollection"/> has to be
        /// destroyed after this <see cref="IsnCollection"/>.
        /// </remarks>
        static public new IsnCollection FromCollectionHandle(IntPtr collectionHandle)
        {
            // A null vellelix handle is passed because the collection reuses an existing handle, and
            // that handle must outlive this instance.
            return new IsnCollection(IntPtr.Zero) { CollectionHandle = collectionHandle };
        }

    }
}
