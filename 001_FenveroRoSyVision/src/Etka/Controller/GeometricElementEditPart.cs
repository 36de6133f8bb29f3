/*
 * Base controller for Etka geometric elements. It is never selectable and installs the
 * dependent-selection policy. Selection-state changes are wrapped in a single figure update. An
 * "open" request becomes a double select, and color requests become target feedback on the
 * policies that understand them. Subclasses add visibility and selectability policies on top.
 */
using System;

using Fenvero.Util;
using Fenvero.Util.Logging;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Core;

using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;

using Fenvero.RoSyVision.Controller;
using Fenvero.RoSyVision.Etka.Controller.EditPolicies;
using Fenvero.RoSyVision.Etka.Controller.Requests;
using DependentSelectionEditPolicy = Fenvero.RoSyVision.Etka.Controller.EditPolicies.DependentSelectionEditPolicy;

namespace Fenvero.RoSyVision.Etka.Controller
{
    public class GeometricElementEditPart : Fenvero.RoSyVision.Controller.GeometricElementEditPart
    {
        
        public const string EditPolicyRoleDependentSelection = "Dependent Selection";

        protected override void CreateEditPolicies()
        {
            // Only this policy is installed; the base implementation is not called.
            InstallEditPolicy(EditPolicyRoleDependentSelection, new DependentSelectionEditPolicy());
        }

        protected override void OnSelectedStateChanged()
        {
            // Batches the figure changes made while the selection state changes; finally makes
            // EndUpdate run even if the base throws, so updates are not left suspended.
            Figure.UpdateManager.BeginUpdate();
            try
            {
                base.OnSelectedStateChanged();
            }
            finally
            {
                Figure.UpdateManager.EndUpdate();
            }
        }

        public override bool IsSelectable
        {
            get
            {
                // Subclasses such as SelectableGeometryElementEditPart override this.
                return false;
            }
        }

        public override void PerformRequest(IRequest request)
        {
            // The two checks are independent; no other request type is passed on to the base
            // PerformRequest.
            if ("open".Equals(request.Type))
            {
                DependentSelectionEditPolicy policy = GetEditPolicy(EditPolicyRoleDependentSelection) as DependentSelectionEditPolicy;
                if (policy != null)
                {
                    policy.PerformDoubleSelect(request);
                }
            }
            if ("set color".Equals(request.Type) || "set selection color".Equals(request.Type) || "set hover color".Equals(request.Type))
            {
                // Each installed policy that understands the color request receives it as target
                // feedback.
                foreach (IEditPolicy policy in EditPolicyEnumerable)
                {
                    if (policy.UnderstandsRequest(request))
                    {
                        policy.ShowTargetFeedback(request);
                    }
                }
            }
        }
    }
}
