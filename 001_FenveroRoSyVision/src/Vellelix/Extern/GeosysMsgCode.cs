namespace Fenvero.RoSyVision.Vellelix.Extern
{
    /// <summary>
    /// Severity passed as i_severity to a handler installed with bas_setmsghandler, from the most
    /// to the least severe. This is not Bas.SeverityCodes. The values are the project's own; the
    /// stand-in library passes VELLELIX_MSGFATAL with the message of a call that fails.
    /// </summary>
    internal enum GeosysMsgCode
    {
        VELLELIX_MSGBLOCKEDFATAL = 0,
        VELLELIX_MSGFATAL = 1,
        VELLELIX_MSGERR = 2,
        VELLELIX_MSGINFO = 3,
        VELLELIX_MSGDEBUG1 = 4,
        VELLELIX_MSGDEBUG2 = 5,
    }
}
