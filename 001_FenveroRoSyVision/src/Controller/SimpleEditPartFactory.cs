using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditParts;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Text;
using Fenvero.Util.Logging;


using Rect = System.Drawing.RectangleF;
using Point = System.Drawing.PointF;


namespace Fenvero.RoSyVision.Controller {

    /// <summary>
    /// Creates edit parts for models, depending on the interfaces the models
    /// implement.
    /// </summary>
    public class SimpleEditPartFactory : IEditPartFactory {
        private static readonly ILog log = LogManager.GetLogger(MethodBase
            .GetCurrentMethod().DeclaringType);


        /// <inheritdoc />
        public virtual IEditPart CreateEditPart(IEditPart context, Object model) {
            // A null model gets no edit part and is not logged.
            if (model == null) {
                return null;
            }

            log.Debug("Creating EditPart for \"" + model.GetType().Name + "\".");

            IEditPart editPart = null;

            // Checks run from most to least specific; text lines and polygon approximations must
            // precede IGeometricElement, or they would get a plain GeometricElementEditPart.
            if (model is IDocument) {
                editPart = CaseIDocument((IDocument)model);
            }
            else if (model is IMultiplePolygonApproximation) {
                editPart = CaseIMultiplePolygonApproximation(
                    (IMultiplePolygonApproximation)model);
            }
            else if (model is ITextLine) {
                editPart = CaseITextLine((ITextLine)model);
            }
            else if (model is IGeometricElement) {
                editPart = CaseIGeometricElement((IGeometricElement)model);
            }
            else {
                editPart = DefaultCase(model);
            }


            // The model is assigned here, so the Case methods only construct the edit part and
            // need not set it.
            if (editPart != null) {
                editPart.Model = model;
            }
            else {
                log.Warn("No EditPart created for \"" + model.GetType().Name + "\".");
            }

            return editPart;
        }


        /// <summary>
        /// Handles the model type IDocument.
        /// </summary>
        /// <param name="model">The model for the edit part.</param>
        /// <returns>The created edit part.</returns>
        protected virtual IEditPart CaseIDocument(IDocument model) {
            return new DocumentEditPart();
        }

        /// <summary>
        /// Handles the model type IMultiplePolygonApproximation.
        /// </summary>
        /// <param name="model">The model for the edit part.</param>
        /// <returns>The created edit part.</returns>
        protected virtual IEditPart CaseIMultiplePolygonApproximation(
            IMultiplePolygonApproximation model) {
            
            return new Fenvero.RoSyVision.Etka.Controller.AreaEditPart();
        }

        /// <summary>
        /// Handles the model type ITextLine.
        /// </summary>
        /// <param name="model">The model for the edit part.</param>
        /// <returns>The created edit part.</returns>
        protected virtual IEditPart CaseITextLine(ITextLine model) {
            return new TextEditPart();
        }

        /// <summary>
        /// Handles the model type IGeometricElement.
        /// </summary>
        /// <param name="model">The model for the edit part.</param>
        /// <returns>The created edit part.</returns>
        protected virtual IEditPart CaseIGeometricElement(IGeometricElement model)
        {
            return new GeometricElementEditPart();
        }

        /// <summary>
        /// Handles the default case of model not found.
        /// </summary>
        /// <param name="model">The model for the edit part.</param>
        /// <returns>The created edit part.</returns>
        [SuppressMessage("Microsoft.Design", 
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual IEditPart DefaultCase(Object model) {
            return null;
        }
    }
}
