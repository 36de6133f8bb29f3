using System.Collections.Generic;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.View.Figures;


namespace Fenvero.RoSyVision.Controller {

    /// <summary>
    /// Provides the figures of the document elements within given bounds, made by a figure
    /// factory.
    /// </summary>
    public class FigureProvider : IFigureProvider {

        private readonly IDocument document;
        private readonly IFigureFactory figureFactory;

        public FigureProvider(IDocument document, IFigureFactory figureFactory) {
            this.document = document;
            this.figureFactory = figureFactory;
        }

        /// <inheritdoc />
        public IList<ISimpleFigure> GetFigures(IRectangle bounds, IFigure parent) {
            IList<IElement> elements = document.GetElements(bounds);
            var figures = new List<ISimpleFigure>(elements.Count);

            // Elements the factory makes no figure for are left out.
            foreach (IElement element in elements) {
                ISimpleFigure figure = figureFactory.CreateFigure(element, parent);
                if (figure != null) {
                    figures.Add(figure);
                }
            }

            return figures;
        }
    }
}
