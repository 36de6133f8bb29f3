/*
 * Chooses the Etka edit part class for each kind of model object as the viewer builds its
 * controller tree. Documents, text lines, polygon areas and other geometric elements each get
 * their own part class. For polygon areas, the choice depends on the area type that the shared
 * EtkaModel reports for the model.
 */
using System;
using System.Reflection;

using Fenvero.Util.Logging;

using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.View;

using Fenvero.RoSyVision.Controller;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Text;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.Model.Elements;

namespace Fenvero.RoSyVision.Etka.Controller
{
    [System.Reflection.Obfuscation(Feature = "renaming",
    ApplyToMembers = false)]
    public class EtkaEditPartFactory : SimpleEditPartFactory
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected override IEditPart CaseIDocument(IDocument model)
        {
            return new EtkaDocumentEditPart();
        }

        protected override IEditPart CaseITextLine(ITextLine model)
        {
            return new TextEditPart();
        }

        protected override IEditPart CaseIMultiplePolygonApproximation(IMultiplePolygonApproximation model)
        {
            // Component and connector areas become ComponentEditPart; every other type, including
            // any value not listed, falls back to AreaEditPart.
            EtkaModel.AreaType areaType = EtkaModel.Instance.GetAreaType(model);
            switch (areaType)
            {
                case EtkaModel.AreaType.Component:
                case EtkaModel.AreaType.Connector:     
                    return new ComponentEditPart();

                case EtkaModel.AreaType.Change:    
                case EtkaModel.AreaType.Unknown:   
                case EtkaModel.AreaType.Version:      
                    return new AreaEditPart();
            }
            return new AreaEditPart();
        }

        protected override IEditPart CaseIGeometricElement(IGeometricElement model)
        {
            // Polylines get the part with a hide policy; every other geometric element gets this
            // namespace's GeometricElementEditPart, which is never selectable.
            if (model is IPolyline)
            {
                return new PolylineEditPart();
            }
            return new GeometricElementEditPart();
        }
    }
}
