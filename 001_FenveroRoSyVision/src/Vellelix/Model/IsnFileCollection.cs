/*
 * A collection over a native Vellelix handle that differs from IsnCollection only by reporting the
 * file collection type code.
 */
using System;
using Fenvero.RoSyVision.Vellelix.Extern;

namespace Fenvero.RoSyVision.Vellelix.Model
{
    public class IsnFileCollection : IsnCollection
    {
        public IsnFileCollection(IntPtr vellelixHandle)
            : base(vellelixHandle)
        {
        }

        protected override int IsnCollectionType
        {
            get { return (int)VellelixDef.VELLELIX_ISN_COLLECTION_TYPES.ISN_FILE_COLLECTION; }
        }
    }
}
