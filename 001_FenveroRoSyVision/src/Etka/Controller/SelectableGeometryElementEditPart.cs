/*
 * Geometric-element controller that can be selected, depending on a Selectable policy, a
 * Visibility policy and the figure's enabled state.
 */
using Fenvero.Util;
using Fenvero.Util.Collections;
using Fenvero.Util.Logging;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;

using Fenvero.RoSyVision.Core.View;

using Fenvero.RoSyVision.Model.Core;

using Fenvero.RoSyVision.Vellelix.Model.Core;

using Fenvero.RoSyVision.Etka.Controller.EditPolicies;
using Fenvero.RoSyVision.Etka.Model;

namespace Fenvero.RoSyVision.Etka.Controller
{
    public class SelectableGeometryElementEditPart : GeometricElementEditPart
    {
        private HideEditPolicy hideEditPolicy;
        private SelectableEditPolicy selectableEditPolicy;

        protected override void CreateEditPolicies()
        {
            base.CreateEditPolicies();
            InstallEditPolicy("Visibility", hideEditPolicy = new HideEditPolicy());
            InstallEditPolicy("Selectable", selectableEditPolicy = new SelectableEditPolicy());
        }

        public override bool IsSelectable
        {
            get
            {
                // Selectable only when all three hold: the Selectable policy allows it, the
                // Visibility policy shows no hide feedback, and the figure is enabled. A missing
                // policy or figure does not block selection, while a figure disabled by
                // EtkaFigureFactory is never selectable.
                if (selectableEditPolicy != null
                    && !selectableEditPolicy.IsSelectable)
                {
                    return false;
                }
                return (hideEditPolicy == null || !hideEditPolicy.IsFeedbackShown) && (Figure == null || Figure.IsEnabled);
            }
        }
    }
}
