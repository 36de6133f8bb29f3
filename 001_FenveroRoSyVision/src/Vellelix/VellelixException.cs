/*
 * Exception type for this namespace; the inner-only constructor passes a null message, so Message
 * falls back to the base default.
 */
namespace Fenvero.RoSyVision.Vellelix {
    using System;
    
    internal class VellelixException : Exception {
        public VellelixException() : base() {}
        public VellelixException(String message) : base(message) {}
        public VellelixException(Exception innerException) : base(null, innerException) {}
        public VellelixException(String message, Exception innerException) : base(message, innerException) {}
    }
}
