/*
 * Callback that receives an IFigure as its source argument.
 */
namespace Fenvero.RoSyVision.Core.View {
    public delegate void FigureEventHandler(IFigure source);
}
