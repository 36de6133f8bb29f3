using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Core;


namespace Fenvero.RoSyVision.Controller {

    /// <summary>
    /// Passes only geometric elements on to the wrapped factory; any other model gets no figure
    /// and so never reaches the factories behind it (e.g. a tracking cache).
    /// </summary>
    public class FilteringFigureFactory : IFigureFactory {

        private readonly IFigureFactory figureFactory;

        public FilteringFigureFactory(IFigureFactory figureFactory) {
            this.figureFactory = figureFactory;
        }

        /// <inheritdoc />
        public virtual ISimpleFigure CreateFigure(object model, IFigure parent) {
            if (!(model is IGeometricElement)) {
                return null;
            }

            return figureFactory.CreateFigure(model, parent);
        }
    }
}
