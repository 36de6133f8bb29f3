/*
 * String keys that name request types and request settings, kept as constants so senders and
 * handlers compare the same text.
 */
namespace Fenvero.RoSyVision.Etka.Controller.Requests {
  public static class EtkaRequestConstants {
    public const string InformDependent = "Inform Dependent";
    public const string SetColor = "set color";
    public const string SetSelectionColor = "set selection color";
    public const string SetHoverColor = "set hover color";
    public const string Selectable = "selectable";
  }
}
