/*
 * Two selection modes; Complex is the first member, so it is the enum's default zero value.
 */
namespace Fenvero.RoSyVision.Etka.Model
{
    public enum EtkaSelectionMode
    {
        Complex,
        Simple,
    }
}
