/*
 * Signature of IPalette.ActiveToolChanged, passing a palette and a tool entry.
 */
namespace Fenvero.RoSyVision.Core.Editor.Palette {
  public delegate void PaletteToolEventHandler(IPalette palette, IToolEntry tool);
}
