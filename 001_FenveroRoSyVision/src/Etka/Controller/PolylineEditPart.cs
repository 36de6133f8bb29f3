/*
 * Geometric-element controller for polylines. It keeps the base dependent-selection policy and
 * stays unselectable, and adds a HideEditPolicy under the "Visibility" role so the "hide" requests
 * sent by EtkaDocumentEditPart.ShowOnlyGraphics reach polylines.
 */
using Fenvero.Util;
using Fenvero.Util.Logging;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Vellelix.Model.Core;

using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;

using Fenvero.RoSyVision.Controller;
using Fenvero.RoSyVision.Etka.Controller.EditPolicies;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.Etka.Vellelix.Core;
using Fenvero.RoSyVision.View.Figures;

namespace Fenvero.RoSyVision.Etka.Controller
{
    class PolylineEditPart : GeometricElementEditPart
    {
        protected override void CreateEditPolicies()
        {
            base.CreateEditPolicies();
            InstallEditPolicy("Visibility", new HideEditPolicy());
        }
    }
}
