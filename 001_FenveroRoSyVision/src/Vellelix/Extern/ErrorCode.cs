namespace Fenvero.RoSyVision.Vellelix.Extern
{
    /// <summary>
    /// Status codes of the native calls that are compared against directly; NOERR has the value of
    /// Error.ERR_NORMAL_C.
    /// </summary>
    internal static class ErrorCode
    {
        public const int NOERR = 0;
    }
}
