/*
 * Customises how figures are built for an Etka document. Geometric elements marked with a given
 * style or dash value are hidden and disabled, and text is bold with a configured color and an
 * optional tooltip. Polygon areas can show the text of their dependent elements as a tooltip.
 * Image elements receive the color map and resampling settings before their figure is made, taken
 * from EtkaSettings and the shared EtkaModel.
 */
using System;
using System.Drawing;

using Fenvero.Util;
using Fenvero.Util.Logging;

using Fenvero.RoSyVision.Core.View;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Text;

using Fenvero.RoSyVision.Controller;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.View.Figures;
using Fenvero.RoSyVision.Vellelix.Model.Elements;
using Fenvero.RoSyVision.Etka.Controller;

namespace Fenvero.RoSyVision.Etka.Controller
{
    public class EtkaFigureFactory : SimpleFigureFactory
    {
        
        /// <summary>
        /// Style or dash value that marks an element to be hidden.
        /// </summary>
        public const int IndicatorHiddenElement = 14;

        protected override void InitGeometricFigure(ISimpleFigure simpleFigure, IGeometricElement model)
        {
            base.InitGeometricFigure(simpleFigure, model);
            IFigure figure = simpleFigure as IFigure;
            GeometricElement element = model as GeometricElement;
            if (figure != null && element != null)
            {
                // A disabled figure also makes SelectableGeometryElementEditPart report the part
                // as not selectable.
                if (element.Style == IndicatorHiddenElement || element.Dash == IndicatorHiddenElement)
                {
                    figure.IsVisible = false;
                    figure.IsEnabled = false;
                }
            }
        }

        protected override IFigure CreateTextFigure(ITextLine textLine)
        {
            IFigure figure = base.CreateTextFigure(textLine);
            figure.Font.Bold = true;

            // The tooltip holds the raw text; EtkaDocumentEditPart.getToolTip maps it through
            // ToolTipProvider when one is set.
            if ( EtkaSettings.Default.ShowTextWithTooltip )
                figure.ToolTip = textLine.Text;

            figure.ForegroundColor = EtkaSettings.Default.Text_ColorOverride;

            return figure;
        }

        protected override void InitPolygonFigure(PolygonApproximationFigure figure, IMultiplePolygonApproximation model)
        {
            base.InitPolygonFigure(figure, model);
            
            if (EtkaSettings.Default.ShowGraphicWithTooltip)
            {
              String originalText;
               // Only the out text is kept; the returned dependent list is not used here.
               EtkaModel.Instance.GetDependentElements(CollectionsUtil.SingletonList(model), out originalText);
               figure.ToolTip = originalText;
            }
        }

        protected override ISimpleFigure CreateImageFigure(IImageElement image)
        {
            MrciImageElement mrciImage = image as MrciImageElement;

            if (mrciImage != null) {

                // Set before the base call so the figure is built from these values; the
                // resampling properties of EtkaDocumentEditPart later change them on existing
                // images.
                mrciImage.ColorMapFile = EtkaSettings.Default.ColorMap;
                mrciImage.ResamplingMethod = EtkaModel.Instance.ResamplingMethod;
                mrciImage.GammaFactor = EtkaModel.Instance.GammaFactor;
                mrciImage.FilterScale = EtkaModel.Instance.FilterScale;
            }

            return base.CreateImageFigure(image);
        }
    }
}
