/*
 * Builds a figure for a model object, given the parent figure it belongs under.
 */
using Fenvero.RoSyVision.Core.View;

namespace Fenvero.RoSyVision.Controller {
  public interface IFigureFactory {
    ISimpleFigure CreateFigure(object model, IFigure parent);
  }
}
